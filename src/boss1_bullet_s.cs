/*
 * Arcing projectile: each physics step it sinks by a growing gravity term, rises by a fixed random
 * lift, moves along its own forward axis and spins its mesh. It explodes on hitting the player,
 * the ground plane or a pps_collider. A direct player hit, or a ground hit within 3.5 units of the
 * player, deals damage by difficulty. Every explosion shakes the camera, plays the explosion sound
 * and destroys the bullet, and a hit on low_plane also leaves acid.
 */
using UnityEngine;

public class boss1_bullet_s : MonoBehaviour {

	public GameObject mesh;

	private float rand;

	private float grave;

	private int rel;

	public GameObject exp;

	private float up=0.15f;

	private float speed;

	private GameObject gg;

	private GameObject sound_controller;

	private sound_controller_s sound_controller_s;

	private gg_s gg_s;

	public GameObject acid;

	// Use this for initialization
	void Start () {

		sound_controller=GameObject.Find("sound_controller");
		sound_controller_s=sound_controller.GetComponent<sound_controller_s>();

		gg=GameObject.Find("gg");

		gg_s=gg.GetComponent<gg_s>();

		up=0.1f+Random.value*0.06f;

		rand=5+Random.value*5;
		speed=0.1f+Random.value*0.07f;
	
	}
	
	void FixedUpdate () {
	
		rel++;
	
		// Net vertical motion is up minus grave, so with up at 0.13 the bullet turns downward
		// after about 19 steps.
		grave+=0.007f;

		transform.position-=new Vector3(0,grave,0);

		transform.position+=new Vector3(0,up,0);

		transform.Translate(Vector3.forward*speed);

		mesh.transform.Rotate(rand,rand,rand);

	}

	void OnTriggerEnter (Collider coll) {

		// Contacts during the first 30 steps after spawn are ignored.
		if(rel>30) {

		if(coll.name=="gg") {

				// A diff_level outside 1 to 3 deals no damage, but the bullet still explodes.
				if(gg_s.diff_level==1) {
					gg.SendMessage("set_damage",10);
				}

				if(gg_s.diff_level==2) {
					gg.SendMessage("set_damage",30);
				}

				if(gg_s.diff_level==3) {
					gg.SendMessage("set_damage",40);
				}

				Instantiate(exp,transform.position,transform.rotation);
				gg.SendMessage("camera_quake",0.5f);

				sound_controller_s.sound_play("sound_boss_bullet_exp",transform.position);

				// Destroy waits for the frame's end; rel=0 ignores any other hit in this step.
				rel=0;
				Destroy(this.gameObject);

		}

			if(coll.name=="low_plane" || coll.tag=="pps_collider") {

				if(coll.name=="low_plane") {
					GameObject acid_obj=(GameObject)Instantiate(acid,transform.position,Quaternion.Euler(0,0,0));

					acid_obj.transform.position = new Vector3(acid_obj.transform.position.x,0.02f,acid_obj.transform.position.z);
				}

				if(Vector3.Distance(gg.transform.position,transform.position)<3.5f) {

				if(gg_s.diff_level==1) {
					gg.SendMessage("set_damage",10);
				}
				
				if(gg_s.diff_level==2) {
					gg.SendMessage("set_damage",30);
				}
				
				if(gg_s.diff_level==3) {
					gg.SendMessage("set_damage",40);
				}
				
				}

			gg.SendMessage("camera_quake",0.5f);

			Instantiate(exp,transform.position,transform.rotation);

				sound_controller_s.sound_play("sound_boss_bullet_exp",transform.position);

			rel=0;
			Destroy(this.gameObject);
		
			
		}
		}


	}

}
