/*
 * Gathers every active Light in the scene into all_light when the component starts.
 */
using UnityEngine;

public class sh_s : MonoBehaviour 
{
	
	public float str;
	private Light my_light;
	private Component [] all_light;
	
	// Use this for initialization
	void Start ()
	{
		all_light = FindObjectsOfType <Light>();
		for (int q = 0; q < all_light.Length; q ++)
		{
		}
	}
	
	void FixedUpdate () 
	{
	
	}
}
