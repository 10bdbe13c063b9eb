/*
 * Forwards animation events to the parent object through SendMessage. attack_event1 and
 * attack_event2 become attack_event, attack_end becomes set_attack_end, and now_jump and
 * start_attack pass through under the same names.
 */
using UnityEngine;

public class enemy8_animator_s : MonoBehaviour {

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

void now_jump()
	{
	mesh.SendMessage("now_jump");
	}

void start_attack()
	{
	mesh.SendMessage("start_attack");
	}

}
