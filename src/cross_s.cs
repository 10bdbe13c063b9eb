/*
 * Checkpoint marker whose sound is parented to it, so the sound follows it. The first del_me call
 * spawns del_eff and starts a sink of 0.07 per step, and the object is destroyed 29 steps later,
 * about 2 units lower.
 */
using UnityEngine;

public class cross_s : MonoBehaviour {

	public GameObject del_eff;

	private int rel;

	private GameObject sound_controller;

	private sound_controller_s sound_controller_s;
	// Use this for initialization
	void Start () {

	
		sound_controller=GameObject.Find("sound_controller");

		sound_controller_s=sound_controller.GetComponent<sound_controller_s>();

		GameObject snd;

		snd=sound_controller_s.sound_play("sound_cross",transform.position);

		snd.transform.parent=transform;

	}
	
	void FixedUpdate () {

		if(rel>0) {

			rel++;

			transform.position-=new Vector3(0,0.07f,0);

			if(rel==30) {
				Destroy(this.gameObject);
			}

		}
	
	}

	void del_me () {

		if(rel==0) {

			rel=1;
			Instantiate(del_eff,transform.position,Quaternion.Euler(-90,0,0));

		}

	}
}
