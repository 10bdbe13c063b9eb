/*
 * Relays these events to the parent object. Both attack_event1 and attack_event2 become
 * attack_event, and attack_end becomes set_attack_end.
 */
using UnityEngine;

public class boss_dog_animator_s : MonoBehaviour {

	private GameObject mesh;

	void Start () {
		mesh = transform.parent.gameObject;
	}
	void FixedUpdate () {
	}
	private void attack_event1 () {
		mesh.SendMessage("attack_event");
	}
	private void attack_event2 () {
		mesh.SendMessage("attack_event");
	}
	private void attack_end () {
		mesh.SendMessage("set_attack_end");
	}
	private void start_attack () {		
		mesh.SendMessage("start_attack");
	}
	private void spike_now () {		
		mesh.SendMessage("spike_now");
	}
  
}
