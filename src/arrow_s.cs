/*
 * Each fixed step looks up the object named cross and, if it exists, turns this object to face
 * directly away from it and then tilts it 90 degrees about X. When no cross is found, the object
 * keeps its last rotation.
 */
using UnityEngine;

public class arrow_s : MonoBehaviour
{

	public GameObject mesh;

	private Renderer my_rend;
	
	private GameObject cross;




    void Start ()
	{
	
		my_rend = mesh.GetComponent<Renderer> ();
	
	
	}
	
	void FixedUpdate ()
	{
	
		cross = GameObject.Find ("cross");
	
		if (cross != null) {
			transform.rotation = Quaternion.LookRotation (transform.position - cross.transform.position);
			transform.Rotate (90, 0, 0);
		}
	
	}
}
