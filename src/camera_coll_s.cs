/*
 * Remembers the position each frame and, after entering a pps_collider trigger, snaps back to the
 * last remembered one.
 */
using UnityEngine;

public class camera_coll_s : MonoBehaviour {

	Vector3 pre_coord;
	bool is_coll;
	void  Start () {
	
	}

	void  Update(){

		if(is_coll)
		{
			is_coll = false;
			transform.position = pre_coord;
		}else
		{
			pre_coord = transform.position;
		}
	}

	void OnTriggerEnter(Collider coll)
	{
		if(coll.tag == "pps_collider")
		{
			is_coll = true;
		}
	}

}
