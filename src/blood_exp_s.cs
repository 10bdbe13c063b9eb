/*
 * Counts physics steps in rel and destroys its own object on the 100th.
 */
using UnityEngine;

public class blood_exp_s : MonoBehaviour {
	

	int rel = 0;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void FixedUpdate () 
	{
		rel++;
		
		if (rel == 100)
		{
			Destroy (gameObject);
		}
	}
}
