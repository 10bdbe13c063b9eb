using UnityEngine;

public class distort_sphere_rot_s : MonoBehaviour {
	

	// Use this for initialization
	void Start () 
	{
		
	}
	
	void FixedUpdate () 
	{
		// Turns 10 degrees per axis every physics step, independent of frame rate.
		transform.Rotate (10,10,10);
	}
}
