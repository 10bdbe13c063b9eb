/*
 * Lowers the material's _BumpScale from 5 by 0.005 per physics step until it is no longer
 * positive, which takes about 1000 steps.
 */
using UnityEngine;

public class face_eff_s : MonoBehaviour {
	
	Renderer my_rend;
	float bump = 5;

	// Use this for initialization
	void Start () 
	{
		my_rend = GetComponent <Renderer>();
	}
	
	void FixedUpdate () 
	{
		if (bump > 0)
		{
			bump-= 0.005f;
		}
		
		
		my_rend.material.SetFloat("_BumpScale", bump);
	}
}
