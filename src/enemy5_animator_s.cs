using UnityEngine;

/// <summary>
/// Relays animation events from the model child up to its parent, where enemy5_s handles them.
/// </summary>
public class enemy5_animator_s : MonoBehaviour {
	private GameObject mesh;
	// Use this for initialization
	void Start () {
		mesh = transform.parent.gameObject;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	}

	void attack_event1(){
		// Both attack events map to the same handler, so each one fires a spike.
		mesh.SendMessage("attack_event");
	}
	void attack_event2(){
		mesh.SendMessage("attack_event");
	}

	void attack_end(){
		mesh.SendMessage("set_attack_end");
	}

	void start_attack(){
		mesh.SendMessage("start_attack");
	}
}
