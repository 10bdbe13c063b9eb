/*
 * Keeps a reference to a base object; its update methods do nothing.
 */
using UnityEngine;

public class boss2_animator_s : MonoBehaviour 
{

	public GameObject base_obj;

	void  Start()
	{
	}
	
	void  FixedUpdate()
	{
	}

}
