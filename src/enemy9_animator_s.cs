/*
 * Forwards animation events from the mesh to its parent object by SendMessage, mapping both attack
 * events to attack_event.
 */
using UnityEngine;

public class enemy9_animator_s : MonoBehaviour {

	GameObject mesh;

	void  Start () {
		mesh = transform.parent.gameObject;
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

	void attack_start()
	{
			mesh.SendMessage("attack_start");
	}

}
