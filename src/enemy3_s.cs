/*
 * Runs a leaping melee enemy that, after keeping the gg object in sight for 50 steps, jumps toward
 * it and lands with a camera shake. Otherwise it chases and attacks on foot. A jump is armed in
 * FixedUpdate but only moves once the start_up animation event sets allow_up. The order is: sight
 * count, jump animation, start_up, flight, landing. Landing raises attack_end, which the ground
 * logic turns back into running on the next step.
 */
using UnityEngine;

public class enemy3_s : MonoBehaviour {

	public float hp = 10f;
	private string curr_anim;
	private string pre_anim;

	public GameObject mesh;
	private Animator my_anim;

	private int back_to_run;
	public float max_speed = 0.05f;
	private GameObject my_camera;

	public GameObject enemy1_end;

	private int one_destroy;

	public GameObject blood_exp;


	private pps_obj_s pps;


	private gg_s gg_s;


	private float curr_speed;

	private Rigidbody my_rigid;


	private int attack_end;


	private int allow_run;

	private float grave_power;

	private RaycastHit grave_ray;

	private Vector3 move_dir;



	/// <summary>
	/// Counts consecutive steps with gg in sight; any other hit, or hitting nothing, resets it.
	/// </summary>
	private int see_gg;

	private RaycastHit ray_to_gg;

	private float grave;

	/// <summary>
	/// Stays 1 from the moment a jump is triggered until landing, and keeps the ground chase logic
	/// from running.
	/// </summary>
	private int start_jump;

	/// <summary>
	/// Offset to gg captured at take-off and used directly as the rigidbody velocity, so 5 units
	/// away gives a speed of 5 units per second.
	/// </summary>
	private Vector3 impact_force;

	private float up_power =0.1f;


	/// <summary>
	/// Set by start_up. Until then a triggered jump waits in the jump animation and neither
	/// movement branch runs.
	/// </summary>
	private int allow_up;

	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;

	private GameObject my_breath;

	private int sound_rel;


	private float shock_time;

	public GameObject coin;

	public int coin_need;

	public float coin_percent = 50f;



	// Use this for initialization
	void Start () {

		sound_controller = GameObject.Find ("sound_controller");
		sound_controller_s = sound_controller.GetComponent <sound_controller_s> ();


		curr_anim = "idle";
		my_anim = mesh.GetComponent <Animator> ();
		my_camera = GameObject.Find ("camera_obj");

		pps = GetComponent <pps_obj_s> ();

		gg_s = GameObject.Find ("gg").GetComponent <gg_s> ();

		my_rigid = GetComponent <Rigidbody> ();

		my_breath = sound_controller_s.sound_play ("sound_enemy3_breath", transform.position);
		my_breath.transform.parent = transform;

		allow_run = 1;


		if (gg_s.diff_level == 1) {
			hp -= (hp * 0.25f);
		}

		if (gg_s.diff_level == 3) {
			hp += (hp * 0.25f);
		}


	}

	void FixedUpdate () {
		
		if (shock_time <= 0) {


			if (sound_rel > 0) {
				sound_rel --;
			}

			// see gg 

			ray_to_gg = my_ray (transform.position, gg_s.gameObject.transform.position - transform.position, 100f);

			if (ray_to_gg.collider != null) {

				if (ray_to_gg.collider.name == "gg") {
					see_gg ++;
				} else see_gg = 0;

			} else see_gg = 0;


			// Only the step where the count reaches exactly 50 triggers a jump, so later sightings
			// during the jump do not restart it.
			if (see_gg == 50) {
				curr_anim = "jump";
				start_jump = 1;
				grave = 0;
				impact_force = gg_s.transform.position - transform.position;
			}






			if (start_jump == 1 && allow_up == 1) {

				// The vertical move per step is 0.1 plus grave, and grave drops by 0.004 each
				// step, so the enemy rises for 25 steps and then falls.
				grave -= 0.004f;
				transform.Translate (Vector3.up * up_power);
				transform.Translate (Vector3.up * grave);
				my_rigid.velocity = impact_force * 1f;


				// Landing clamps the height to 0.6 and clears the jump; attack_end lets the ground
				// branch resume running on the next step.
				if (transform.position.y < 0.6f) {
					transform.position = new Vector3 (transform.position.x, 0.6f, transform.position.z);
					grave = 0;
					start_jump = 0;
					curr_anim = "idle";
					see_gg = 0;
					attack_end = 1;
					allow_up = 0;
					gg_s.camera_quake (0.1f);
				}
				transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (gg_s.transform.position-transform.position), 0.15f);
				transform.rotation= Quaternion.Euler (0, transform.rotation.eulerAngles.y-5, transform.rotation.eulerAngles.z);
				if (Vector3.Distance (transform.position, gg_s.transform.position) < 1.5f) {
					curr_anim = "attack";
				}

			}



			if (start_jump == 0) {
				if (curr_speed < max_speed) {
					curr_speed += 0.001f;
				}

				if (attack_end == 1) {
					attack_end = 0;
					allow_run = 1;
				}


				if (Vector3.Distance (transform.position, gg_s.transform.position) > 1.5f) {
					if (allow_run == 1) {

						if (curr_anim != "get_hit") {
							curr_anim = "run";
							pps.move_to_target (gg_s.gameObject, curr_speed);
						}

					}

				} else {
					if (curr_anim != "get_hit") {
						allow_run = 0;
						curr_anim = "attack";
						see_gg = 0;
					}
				}


				if (curr_anim == "get_hit") {
					transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (transform.rotation.eulerAngles.x, 180 + my_camera.transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z), 0.3f);
					back_to_run ++;
					// A stagger here lasts more than 30 steps before idle or run is picked again.
					if (back_to_run > 30) {

						if (Vector3.Distance (transform.position, gg_s.transform.position) < 1) {
							curr_anim = "idle";
						} else {
							curr_anim = "run";
						}

					}
				}


				if (curr_anim == "attack") {
					transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (gg_s.transform.position-transform.position), 0.15f);
					transform.rotation= Quaternion.Euler (0, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
				}
			}



				


		} else {
			curr_anim = "idle";
			shock_time -= 1;
		}



		if (curr_anim != pre_anim) {
			// Crossfades only when the state changes, with a 0.25 s blend.
			my_anim.CrossFadeInFixedTime (curr_anim, 0.25f);
			pre_anim = curr_anim;
		}

	}

	void attack_event () {




		// Damage reaches 3 units, farther than the 1.5 units that start an attack.
		if (Vector3.Distance (transform.position, gg_s.transform.position) < 3) {
			gg_s.set_damage (10f);
		}


	}

	void start_attack () {
		// sound_rel acts as a 100-step cooldown on the attack sound.
		if (sound_rel == 0) {
			sound_rel = 100;
			sound_controller_s.sound_play ("sound_attack", transform.position);
		}

	}




	RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist) {

		Debug.DrawRay (start_pos, (start_pos + (dir-start_pos)).normalized * dist, Color.white);

		Debug.DrawRay (start_pos, (start_pos + (dir-start_pos)).normalized * 0.1f, Color.blue);

		RaycastHit hit;

		// The direction reduces to dir.normalized; the draw calls only show the ray in the editor.
		Physics.Raycast ( start_pos, (start_pos + (dir-start_pos)).normalized, out hit, dist, -1-4-4096);


		return hit;

	}

	void set_attack_end () {
		attack_end = 1;
	}

	void start_up () {
		allow_up = 1;
	}

	public void set_damage (float value) {


		if (my_rigid != null) {
			hp -= value;
			back_to_run = 0;
			// A hit in mid-jump keeps the jump animation, but damage and knockback still apply.
			if (curr_anim != "jump") {
				curr_anim = "get_hit";
			}
			curr_speed = 0;
			my_rigid.AddForce (my_camera.transform.forward * 1000);
			allow_run = 1;


			// The enemy dies at zero hp or below. one_destroy stops a second hit in the same frame
			// from spawning the death effects again, because Destroy is deferred.
			if (hp <= 0) {

				if (one_destroy == 0) {
					one_destroy = 1;
					Destroy (gameObject);
					Instantiate (enemy1_end, transform.position + new Vector3 (0, 0.7f, 0), transform.rotation);
					Instantiate (blood_exp, transform.position, transform.rotation);
					sound_controller_s.sound_play ("sound_monster_end2", transform.position);

					if (coin_percent > Random.value*100) {
						for (int i = 0; i < coin_need; i ++) {
							Instantiate (coin, transform.position, transform.rotation);
						}
					}


				}
			}

		}
	}

	void shock_now (float value) {
		// Shocks are ignored while a jump is pending or in the air.
		if (start_jump == 0) {
			see_gg = 0;
			shock_time = value;
			allow_run = 1;
		}

	}
}
