/*
 * Destroys its object on the physics step where the counter reaches need_rel.
 */
using UnityEngine;

public class del_light_s : MonoBehaviour {

	public int need_rel;
	int rel;


	void  Start () {
	
	}

	void  FixedUpdate () {
		rel ++;
		if(rel == need_rel)
		{
			Destroy(gameObject);
		}
	}
}
