/*
 * Counts physics steps in rel and destroys its own object on the 500th.
 */
using UnityEngine;

public class boss1_acid_base_s : MonoBehaviour {
	
	public GameObject boss1_acid;
	
	int rel =0;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void FixedUpdate () 
	{
		rel++;
		if (rel ==500)
		{
			Destroy (gameObject);
		}
	}
}
