/*
 * Drives a charging enemy that walks toward the gg object until it has kept gg in sight for 100
 * physics steps. It then turns, shakes in place and dashes forward with a decaying velocity before
 * going back to the chase. impact_now starts the wind-up count that FixedUpdate advances. Trigger
 * contacts cut the dash short and hurt gg, and set_damage can kill the enemy. Difficulty scales hp
 * once in Start.
 */
using UnityEngine;

public class enemy10_s : MonoBehaviour {

	private string curr_anim;
	private string pre_anim;

	public GameObject mesh;
	private Animator my_anim;

	private pps_obj_s pps;

	private gg_s gg_s;

	private float curr_speed = 0.025f;

	private int see_gg;

	private RaycastHit gg_ray;

	/// <summary>
	/// 0 means chasing and 1 means the attack sequence; it returns to 0 when the dash speed goes
	/// negative.
	/// </summary>
	private int start_attack;


	/// <summary>
	/// Stays 0 until impact_now sets it to 1, then counts steps: 1 to 49 are the wind-up, 50 is the
	/// launch and above 50 is the dash.
	/// </summary>
	private int attack_rel;

	private GameObject gg;

	public GameObject smoke1;
	public GameObject smoke2;
	public GameObject smoke3;

	private ParticleSystem rend1;
	private ParticleSystem rend2;
	private ParticleSystem rend3;

	public GameObject trail;

	private int trail_rel;

	private Rigidbody my_rigid;

	/// <summary>
	/// Dash speed: set to 30 at launch and lowered by 0.3 per step, so a full dash lasts about 100
	/// steps.
	/// </summary>
	private float impact_rel;

	private Quaternion target_rot;

	/// <summary>
	/// Cooldown so that touching gg deals damage at most once per 10 steps.
	/// </summary>
	private int damage_rel;



	// Use this for initialization

	void Start () {

		sound_controller = GameObject.Find ("sound_controller");
		sound_controller_s = sound_controller.GetComponent <sound_controller_s> ();

		my_breath = sound_controller_s.sound_play ("sound_enemy10_breath", transform.position);
		my_breath.transform.parent = transform;

		pps = GetComponent <pps_obj_s> ();

		gg_s = GameObject.Find ("gg").GetComponent <gg_s> ();

		gg = gg_s.gameObject;

		my_anim = mesh.GetComponent <Animator> ();

		rend1 = smoke1.GetComponent <ParticleSystem> ();
		rend2 = smoke2.GetComponent <ParticleSystem> ();
		rend3 = smoke3.GetComponent <ParticleSystem> ();

		rend1.Stop ();
		rend2.Stop ();
		rend3.Stop ();


		my_rigid = GetComponent <Rigidbody> ();



		// Level 1 cuts hp by a quarter, from 50 to 37.5, and level 3 raises it to 62.5.
		if (gg_s.diff_level == 1) {
			hp -= (hp * 0.25f);
		}

		if (gg_s.diff_level == 3) {
			hp += (hp * 0.25f);
		}


	}

	void FixedUpdate () {

		if (damage_rel > 0) {
			damage_rel --;
		}

		if (start_attack == 0) { // 일반
			
			if (Vector3.Distance (transform.position, gg_s.transform.position) > 1.3f) {
				curr_anim = "run";
				pps.move_to_target (gg_s.gameObject, curr_speed);
			}
			gg_ray = my_ray (transform.position, gg.transform.position - transform.position, 100);
			// A hit on anything other than gg leaves the count unchanged; only hitting nothing
			// resets it.
			if (gg_ray.collider != null) {
				if (gg_ray.collider.name == "gg") {
					see_gg ++;
				}
			} else see_gg = 0;

			if (see_gg == 100) {
				start_attack = 1;
				curr_anim = "attack";
			}

		}

		if (start_attack == 1) {

			// Turns toward gg on the horizontal plane while waiting for impact_now and through the
			// wind-up; from step 50 the heading is fixed.
			if (attack_rel < 50) {
				target_rot = Quaternion.LookRotation (new Vector3 (gg.transform.position.x, transform.position.y, gg.transform.position.z) - transform.position);
				transform.rotation = Quaternion.Lerp (transform.rotation, target_rot, 0.1f);
			}

			if (attack_rel > 0) {

				attack_rel ++;

				if (attack_rel < 50) {
					// Subtracting 0.03 and then adding 0 to 0.06 moves the mesh by up to ±0.03 per
					// step on x and z, a random-walk shake.
					mesh.transform.localPosition -= new Vector3 (0.03f, 0, 0.03f);
					mesh.transform.localPosition += new Vector3 (Random.value*0.06f, 0, Random.value*0.06f);
				} else {
					mesh.transform.localPosition = new Vector3 (0,-0.9f, 0);
				}

				// Launch step: slows the clip, sets the dash speed and fixes the dash heading at
				// gg's current position.
				if (attack_rel == 50) {
					my_anim.speed = 0.3f;
					impact_rel = 30;
					target_rot = Quaternion.LookRotation (new Vector3 (gg.transform.position.x, transform.position.y, gg.transform.position.z) - transform.position);
					sound_controller_s.sound_play ("sound_impact", transform.position);
					sound_controller_s.sound_play ("sound_boss3_attack", transform.position);
				}
				if (attack_rel > 50) {
					trail_rel ++;
					impact_rel -= 0.3f;
					if (trail_rel == 3) {
						trail_rel = 0;
						Instantiate (trail, transform.position,transform.rotation);
					}
					transform.rotation = Quaternion.Lerp (transform.rotation, target_rot, 0.3f);
					// Velocity is set again each step, so the dash follows the rotation as it
					// lerps toward target_rot.
					my_rigid.velocity = my_rigid.transform.forward * impact_rel;

					// Every attack counter is reset here, so gg must again be seen for 100 steps
					// before the next attack.
					if (impact_rel < 0) {
						see_gg = 0;
						attack_rel = 0;
						start_attack = 0;
						trail_rel = 0;
						curr_anim = "run";

						rend1.Stop ();
						rend2.Stop ();
						rend3.Stop ();
						my_anim.speed = 1f;
						
						
					}

				}

			}


		}




		if (curr_anim != pre_anim) {
			my_anim.CrossFadeInFixedTime (curr_anim, 0.35f);
			pre_anim = curr_anim;
		}

	}

	/// <summary>
	/// Animation event, passed on by enemy10_animator_s: freezes the clip and starts the wind-up count.
	/// </summary>
	private void impact_now () {
		my_anim.speed = 0;
		attack_rel =1;

		rend1.Play ();
		rend2.Play ();
		rend3.Play ();
		sound_controller_s.sound_play ("sound_enemy10_smoke", transform.position);
	}

	private void step () {


		dist = Vector3.Distance (transform.position, gg.transform.position);

		// Shake strength falls with distance: 5 units gives 0.25, 1 unit gives 0.317, which is
		// capped to 0.3, and 20 units or more gives none.
		quake = (20-dist)/60;

		if (quake > 0.3f) {
			quake = 0.3f;
		}

		if (quake > 0) {
			gg.SendMessage ("camera_quake", quake);
		}


	}





	RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist) {

		// The direction expression reduces to dir.normalized; the draw calls only show the ray in
		// the editor's scene view.
		Debug.DrawRay (start_pos, (start_pos + (dir-start_pos)).normalized * dist, Color.white);

		Debug.DrawRay (start_pos, (start_pos + (dir-start_pos)).normalized * 0.1f, Color.blue);

		RaycastHit hit;

		Physics.Raycast ( start_pos, (start_pos + (dir-start_pos)).normalized, out hit, dist, -1-4-4096);


		return hit;

	}

	void OnTriggerEnter (Collider coll) {

		// During a dash, hitting a pps_collider drops the speed to 1, which goes negative within
		// four steps: 1, 0.7, 0.4, 0.1, -0.2.
		if (coll.tag == "pps_collider") {
			impact_rel = 1;

		}

		// Touching gg deals 10 damage and also cuts the dash short, like a wall hit.
		if (coll.name == "gg") {
			if (damage_rel == 0) {
				damage_rel = 10;
				impact_rel = 1;
				gg.SendMessage ("set_damage",10);
			}


		}

	}

	public GameObject exp;
	public GameObject piece;

	void set_damage (float value) {

		hp -= value;

		// The enemy dies only when hp goes strictly below zero. one_end stops a second hit in the
		// same frame from spawning the effects twice, because Destroy only takes effect at frame
		// end.
		if (hp < 0 && one_end == 0) {
			one_end = 1;


			Instantiate (exp, transform.position, transform.rotation);
			for (int i = 0; i < 10; i ++) {
				Instantiate (piece, transform.position, transform.rotation);
			}

			sound_controller_s.sound_play ("sound_exp", transform.position);
			// With coin_percent at 50, about half of deaths drop all coin_need coins and the rest
			// drop none.
			if (coin_percent > Random.value*100) {
				for (int i = 0; i < coin_need; i ++) {
					Instantiate (coin, transform.position, transform.rotation);
				}
			}

			Destroy (gameObject);
		}


	
	}


	/// <summary>
	/// Takes the shock message without any effect, so a shock does not interrupt this enemy.
	/// </summary>
	void shock_now (float value) {


	}

	private float dist;
	private float quake;

	private int one_end;


	public GameObject coin;

	public int coin_need;

	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;

	public float hp = 50;
	public float coin_percent = 50f;

	private GameObject my_breath;
}
