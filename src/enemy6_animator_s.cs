/*
 * Forwards animation events to the parent object by SendMessage, renaming some. Both attack events
 * become attack_event, attack_end becomes set_attack_end, and start_attack becomes
 * sound_start_attack.
 */
using UnityEngine;

public class enemy6_animator_s : MonoBehaviour {
	private GameObject mesh;
	// Use this for initialization
	void Start () {
		mesh = transform.parent.gameObject;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	}

	void attack_event1(){
		mesh.SendMessage("attack_event");
	}

	void attack_event2(){
		mesh.SendMessage("attack_event");
	}

	void attack_end(){
		mesh.SendMessage("set_attack_end");
	}

	void quake(){
		mesh.SendMessage("quake");
	}
	void start_cry(){
		mesh.SendMessage("start_cry");
	}
	void start_attack(){
		mesh.SendMessage("sound_start_attack");
	}
}
