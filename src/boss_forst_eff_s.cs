/*
 * Spawns distort_obj at this object's pose every third physics step until 499 steps have passed,
 * then stops.
 */
using UnityEngine;

public class boss_forst_eff_s : MonoBehaviour {

	public GameObject distort_obj;

	private int rel;
	private int rel2;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
	
		rel++;
		rel2++;

		if(rel2<500 && rel==3) {

		rel=0;
		
		Instantiate(distort_obj,transform.position,transform.rotation);
		
		}

	}
}
