/*
 * A lobbed projectile: each physics step it rises by a random lift, falls by a gravity term that
 * grows by 0.007 per step, and moves along its own facing while its mesh spins. Touching gg deals
 * 10 damage. Touching the ground or a pps_collider off layer 16 makes a half-scale explosion and
 * damages gg only within 2 units.
 */
using UnityEngine;

public class enemy9_bullet_s : MonoBehaviour {

	public GameObject mesh;
	float rand;
	float up = 0.15f;
	float grave;
	int rel;

	public GameObject exp;
	float speed;

	GameObject gg;

	GameObject sound_controller;
	sound_controller_s sound_controller_s;

	void  Start () {

		sound_controller = GameObject.Find("sound_controller");
		sound_controller_s = sound_controller.GetComponent("sound_controller_s") as sound_controller_s;

		gg = GameObject.Find("gg");

		up = 0.05f + Random.value * 0.06f;
		rand = 5 + Random.value * 5;
		speed = 0.3f + Random.value * 0.07f;

	}
	
	void  FixedUpdate (){
		rel ++;
		// The net rise per step is up minus 0.007 times the step count, so with up at 0.077 the
		// apex comes after 11 steps.
		grave += 0.007f;
		transform.position -= new Vector3(0, grave, 0);
		transform.position += new Vector3(0, up, 0);

		transform.Translate(Vector3.forward*speed);

		mesh.transform.Rotate(rand, rand, rand);
	}

	void OnTriggerEnter(Collider coll)
	{
		if(coll.name == "gg")
		{
			gg.SendMessage("set_damage", 10);

			GameObject the_exp = (GameObject)Instantiate(exp, transform.position, transform.rotation);

			gg.SendMessage("camera_quake", 0.5f);

			sound_controller_s.sound_play("sound_boss_bullet_exp", transform.position);

			Destroy(gameObject);
		}

		if(coll.gameObject.layer != 16)
		{
			if(coll.name == "low_plane" || coll.tag == "pps_collider" || coll.name == "chapter4_terr")
			{

				if(Vector3.Distance(gg.transform.position, transform.position) < 2)
				{
				gg.SendMessage("set_damage", 10);
				}

				gg.SendMessage("camera_quake", 0.5f);

				GameObject the_exp = (GameObject)Instantiate(exp, transform.position, transform.rotation);
				the_exp.transform.localScale = new Vector3(0.5f,0.5f,0.5f);

					sound_controller_s.sound_play("sound_boss_bullet_exp", transform.position);

				Destroy(gameObject);
			}
		}
	}

}
