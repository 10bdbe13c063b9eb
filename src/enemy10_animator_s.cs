/*
 * Forwards the impact_now and step events to its parent object by message name.
 */
using UnityEngine;

public class enemy10_animator_s : MonoBehaviour {

	private GameObject mesh;

	void  Start (){
		mesh = transform.parent.gameObject;
	}
	void  impact_now (){
		
		mesh.SendMessage("impact_now");
	}
	void  step (){
		mesh.SendMessage("step");
	}
}
