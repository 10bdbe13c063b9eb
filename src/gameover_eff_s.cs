/*
 * Parents itself to Main Camera at the camera's position and holds its local rotation at zero, so
 * it keeps the camera's orientation.
 */
using UnityEngine;

public class gameover_eff_s : MonoBehaviour
{
	private GameObject my_camera;
	
	void  Start ()
	{
		my_camera = GameObject.Find("Main Camera");
		transform.position = my_camera.transform.position;
		transform.parent = my_camera.transform;
	}
	
	void  FixedUpdate ()
	{
		transform.localRotation = Quaternion.Euler(0,0,0);
	}
}
