/*
 * Relays animation events to the parent object: both attack events become attack_event, and
 * attack_end is sent as set_attack_end.
 */
using UnityEngine;

public class enemy1_animator_s : MonoBehaviour {


	private GameObject mesh;
	void  Start (){
		mesh = transform.parent.gameObject;
	}
	
	void  FixedUpdate (){
		
	}
	
	void  attack_event1 (){
		
		mesh.SendMessage("attack_event");
	}
	
	void  attack_event2 (){
	mesh.SendMessage("attack_event");
	
	}
	
	void  attack_end (){
		
		mesh.SendMessage("set_attack_end");
	}
	
	void  attack_start (){
		
			mesh.SendMessage("attack_start");
	
	}
}
