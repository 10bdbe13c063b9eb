/*
 * Sets the render queue of every child Renderer's material to 5000 at start, so they draw after
 * materials in lower queues.
 */
using UnityEngine;

public class to_front_s : MonoBehaviour 
{
	private Component [] all_rend;
	
	// Use this for initialization
	void Start () 
	{
		all_rend = GetComponentsInChildren <Renderer>();
		for (int w = 0; w < all_rend.Length; w ++)
		{
			all_rend [w].GetComponent <Renderer>().material.renderQueue = 5000;
		}
	}
	
	void FixedUpdate () {
	
	}
}
