/*
 * Destroys its GameObject once time_to_del physics steps have passed.
 */
using UnityEngine;

public class del_by_time_s : MonoBehaviour {

	private int rel;
	public int time_to_del = 100;
	
	void Start () 
	{
		
	}
	
	void FixedUpdate ()
	{
		rel ++;
		if (rel == time_to_del)
		{
			Destroy (gameObject);
		}
	}
	
}
