/*
 * Relays animation events from this object to its parent through SendMessage. Both attack events
 * become attack_event, and attack_end becomes set_attack_end.
 */
using UnityEngine;

public class enemy7_animator_s : MonoBehaviour {

	GameObject mesh;

	// Use this for initialization
	void Start () {
		mesh=transform.parent.gameObject;
	}
	
	void FixedUpdate () {
		
	}

void attack_event1()
	{
	mesh.SendMessage("attack_event");
	}

void attack_event2()
	{
	mesh.SendMessage("attack_event");
	}

void attack_end()
	{
	mesh.SendMessage("set_attack_end");
	}



}
