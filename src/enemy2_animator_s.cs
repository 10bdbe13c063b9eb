/*
 * Sits on the animated child mesh and forwards its animation events to the parent object by
 * SendMessage; both attack events send the same attack_event message.
 */
using UnityEngine;

public class enemy2_animator_s : MonoBehaviour {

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

	void start_attack () {
		mesh.SendMessage ("start_attack");
	}
}
