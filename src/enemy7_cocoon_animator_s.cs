/*
 * Has only empty Start and FixedUpdate methods, so it adds no behaviour.
 */
using UnityEngine;

public class enemy7_cocoon_animator_s : MonoBehaviour {


	void Start () {
		
	}
	
	void FixedUpdate () {
		
	}






}
