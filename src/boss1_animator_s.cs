/*
 * Forwards animation events from this object to its parent by SendMessage, so receivers on the
 * parent handle each one. attack_event1 and attack_event2 both send attack_event. mesh is set in
 * Start, so an event fired before Start would hit a null reference.
 */
using UnityEngine;

public class boss1_animator_s : MonoBehaviour {

	private GameObject mesh;

	// Use this for initialization
	void Start () {
	

		// The parent needs a receiver for each message, or Unity logs an error.
		mesh=transform.parent.gameObject;

	}
	
	void FixedUpdate () {
	
	}

	void attack_event1 () {

		mesh.SendMessage("attack_event");
	}

	void attack_event2 () {
		
		mesh.SendMessage("attack_event");
	}

	void attack_end () {
		mesh.SendMessage("set_attack_end");
	}

	void attack_start () {
		mesh.SendMessage("attack_start");
	}

	void event_shot () {

		mesh.SendMessage("event_shot");
	}

	void event_throw () {
		mesh.SendMessage("event_throw");
	}

	void end_throw () {
		mesh.SendMessage("end_throw");
	}

	void end_jump () {
		mesh.SendMessage("end_jump");
	}

	void end_cry () {
		mesh.SendMessage("end_cry");
	}

	void event_step () {
		mesh.SendMessage("event_step");
	}

	void event_dead () {
		mesh.SendMessage("event_dead");
	}

	void event_sound_attack () {

		mesh.SendMessage("event_sound_attack");

	}

	void event_sound_jump () {
		
		mesh.SendMessage("event_sound_jump");
		
	}
}
