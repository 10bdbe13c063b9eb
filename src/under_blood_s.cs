/*
 * Grows from scale 1 toward 10, closing 0.25% of the gap each physics step, so the growth keeps
 * slowing.
 */
using UnityEngine;

public class under_blood_s : MonoBehaviour {
	
	float scale;

	// Use this for initialization
	void Start () 
	{ 
		scale = 1; 
	}
	
	void FixedUpdate () 
	{
		scale = Mathf.Lerp (scale,10,0.0025f);
		
		transform.localScale = new Vector3 (scale,scale,scale);
	}
}
