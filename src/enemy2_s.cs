/*
 * Runs a melee enemy that chases the gg object, switches to attacking within 1.5 units, staggers
 * when hit and stands idle while shocked. Animator events, relayed through the child mesh, call
 * attack_event, start_attack and set_attack_end. set_attack_end only raises a flag, which
 * FixedUpdate turns into permission to run on its next step. set_damage and shock_now change state
 * that FixedUpdate then reads.
 */
using UnityEngine;

public class enemy2_s : MonoBehaviour {


	public float hp = 10f;
	private string curr_anim;
	private string pre_anim;

	public GameObject mesh;
	private Animator my_anim;

	/// <summary>
	/// Counts the steps spent in get_hit; after 20 the enemy picks idle or run again.
	/// </summary>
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


	/// <summary>
	/// 1 lets the enemy run. It is cleared on entering attack and set again by the end of an
	/// attack, a hit or a shock.
	/// </summary>
	private int allow_run;

	private float grave_power;

	private RaycastHit grave_ray;

	private Vector3 move_dir;

	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;

	private GameObject my_breath;

	private int sound_rel;


	/// <summary>
	/// Shock countdown in physics steps; while it is positive the enemy stands idle.
	/// </summary>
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

		my_breath = sound_controller_s.sound_play ("sound_enemy2_breath", transform.position);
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

			// Speed climbs by 0.001 per step, so from 0 after a hit it takes 50 steps to reach the
			// default max_speed of 0.05.
			if (curr_speed < max_speed) {
				curr_speed += 0.001f;
			}

			if (attack_end == 1) {
				attack_end = 0;
				allow_run = 1;
			}


			if (Vector3.Distance (transform.position, gg_s.transform.position) > 1.5f) {
				if (allow_run == 1) {

					// Run and attack never replace get_hit; only the back_to_run timer ends the
					// stagger.
					if (curr_anim != "get_hit") {
						curr_anim = "run";
						pps.move_to_target (gg_s.gameObject, curr_speed);
					}

				}

			} else {
				if (curr_anim != "get_hit") {
					allow_run = 0;
					curr_anim = "attack";
				}
			}


			if (curr_anim == "get_hit") {
				// While staggered, the enemy turns to the camera's yaw plus 180 degrees, so it
				// faces the camera.
				transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (transform.rotation.eulerAngles.x, 180 + my_camera.transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z), 0.3f);
				back_to_run ++;
				if (back_to_run > 20) {

					if (Vector3.Distance (transform.position, gg_s.transform.position) < 1) {
						curr_anim = "idle";
					} else {
						curr_anim = "run";
					}

				}
			}


			if (curr_anim == "attack") {
				transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (gg_s.transform.position-transform.position), 0.15f);
				// Zeroes pitch so the enemy does not tilt when gg is higher or lower.
				transform.rotation= Quaternion.Euler (0, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
			}
				


		} else {
			curr_anim = "idle";
			shock_time -= 1;
		}



		// Crossfades only when the state changes, so the same clip is not restarted every step.
		if (curr_anim != pre_anim) {
			my_anim.CrossFadeInFixedTime (curr_anim, 0.35f);
			pre_anim = curr_anim;
		}

	}

	void attack_event () {
		// Damage reaches up to 3 units, farther than the 1.5 units that start the attack, so gg
		// can still be hit after stepping back a little.
		if (Vector3.Distance (transform.position, gg_s.transform.position) < 3) {
			gg_s.set_damage (10f);
		}
	}

	RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist) {

		Debug.DrawRay (start_pos, (start_pos + (dir-start_pos)).normalized * dist, Color.white);

		Debug.DrawRay (start_pos, (start_pos + (dir-start_pos)).normalized * 0.1f, Color.blue);

		RaycastHit hit;

		Physics.Raycast ( start_pos, (start_pos + (dir-start_pos)).normalized, out hit, dist, -1-4);


		return hit;

	}

	void set_attack_end () {
		attack_end = 1;
	}

	void start_attack () {
		// sound_rel acts as a 100-step cooldown on the attack sound.
		if (sound_rel == 0) {
			sound_rel = 100;
			sound_controller_s.sound_play ("sound_enemy2_attack", transform.position);
		}

	}


	public void set_damage (float value) {


		if (my_rigid != null) {
			hp -= value;
			back_to_run = 0;
			curr_anim = "get_hit";
			curr_speed = 0;
			// Knockback pushes the enemy along the camera's forward direction, away from the
			// viewer.
			my_rigid.AddForce (my_camera.transform.forward * 1000);
			allow_run = 1;


			if (hp <= 0) {

				if (one_destroy == 0) {
					one_destroy = 1;
					// Destroy is deferred to the end of the frame, so the spawns below still read
					// the enemy's position.
					Destroy (gameObject);
					Instantiate (enemy1_end, transform.position + new Vector3 (0, 0.7f, 0), transform.rotation);
					Instantiate (blood_exp, transform.position, transform.rotation);
					sound_controller_s.sound_play ("sound_monster_end1", transform.position);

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
		shock_time = value;
		allow_run = 1;
	}
}
