/*
 * Sits on the animated child mesh and relays its animation events to the parent by SendMessage,
 * including start_up, which lets a pending jump begin rising.
 */
using UnityEngine;

public class enemy3_animator_s : MonoBehaviour {

	// Use this for initialization
	void Start () {
		mesh = transform.parent.gameObject;
	}

	private GameObject mesh;

	void FixedUpdate () {
	
	}

	void attack_event1 () {
		mesh.SendMessage ("attack_event");
	}

	void attack_event2 () {
		mesh.SendMessage ("attack_event");
	}

	void attack_end () {
		mesh.SendMessage ("set_attack_end");


	}

	void start_up () {
		mesh.SendMessage ("start_up");
	}

	void start_attack () {
		mesh.SendMessage ("start_attack");
	}

}
