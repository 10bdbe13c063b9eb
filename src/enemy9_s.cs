/*
 * A hovering ranged enemy that bobs around its starting height and alternates between two modes.
 * In mode 1 it approaches gg until within 3 units and, after more than 30 steps with a clear line
 * of sight, attacks; the attack_start event fires a bullet. set_attack_end then moves a detached
 * target object to a free grid cell and switches to mode 2. In mode 2 it heads for that target
 * until it is close, until 300 steps pass, or until gg comes within 3 units.
 */
using UnityEngine;

public class enemy9_s : MonoBehaviour {



	
	public float hp = 10f;
	public float max_speed = 0.05f;
	string curr_anim, pre_anim;
	public GameObject mesh;
	Animator my_anim;
	int back_to_run;
	
	GameObject my_camera;
	public GameObject enemy1_end;
	int one_destroy;
	public GameObject blood_exp;
	pps_obj_s pps;
	gg_s gg_s;
	float curr_speed;
	Rigidbody my_rigid;
	
	int attack_end, allow_run;
	float grave_power;
	RaycastHit grave_ray;
	
	Vector3 move_dir;


	int mode = 1;

	GameObject sound_controller;
	sound_controller_s sound_controller_s;
	GameObject my_breath;
	int sound_rel;
	
	public GameObject coin;
	public int coin_need;
	public float coin_percent = 50f;

	int shot_rel;
	public GameObject bullet;
	RaycastHit gg_ray;
	GameObject gg;

	int one_grid;
	grid_creator_s grid_creator_s;
	public GameObject target;
	Collider my_coll;
	int i;

	float start_y;
	float angle;
	float add_y;

	int to_gg;

	float shock_time;


	void  Start () {


		sound_controller = GameObject.Find("sound_controller");
		sound_controller_s = sound_controller.GetComponent("sound_controller_s") as sound_controller_s;
		
		curr_anim = "idle";
		my_anim = mesh.GetComponent<Animator>();
		my_camera = GameObject.Find("camera_obj");
		pps = GetComponent("pps_obj_s") as pps_obj_s;
		gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;
		gg = gg_s.gameObject;

		my_rigid = GetComponent("Rigidbody") as Rigidbody;
		
		allow_run = 1;

		my_breath = sound_controller_s.sound_play("sound_enemy9_breath", transform.position);
		my_breath.transform.parent = transform;

		// The target is detached so that moving the enemy does not carry it along; it is destroyed
		// together with the enemy.
		target.transform.parent = null;

		my_coll = GetComponent<Collider>();

		// Turns off collisions between this collider and pps_collider objects on layer 16.
		GameObject[] the_colls = GameObject.FindGameObjectsWithTag("pps_collider");
		
		for(i = 0; i < the_colls.Length; i++)
		{
			if(the_colls[i].layer == 16)
			{
				Physics.IgnoreCollision(my_coll, the_colls[i].GetComponent<Collider>());
			}
		}

		start_y = transform.position.y;


		if(gg_s.diff_level == 1)
		{
			hp -= hp* 0.25f;
		}
		if(gg_s.diff_level == 3)
		{
			hp += hp* 0.25f;
		}
		

	}
	
	
	
	void  FixedUpdate () {

		// The bob runs even while shocked: angle grows by 0.1 per step, so y swings 0.2 above and
		// below start_y with a period of about 63 steps (2π / 0.1).
		angle += 0.1f;
		add_y = Mathf.Cos(angle) * 0.2f;
		transform.position = new Vector3(transform.position.x, start_y + add_y, transform.position.z);

		// grid_creator_s is read from pps on the second physics step; one_grid then stops at 3 so
		// this never runs again, and set_attack_end calls into it.
		if(one_grid < 3)
		{
			one_grid ++;

			if(one_grid == 2)
			{
				grid_creator_s = pps.grid_creator_s;
			}
		}

		if(shock_time <= 0)
		{


		if(sound_rel > 0)
		{
			sound_rel--;
		}
		


		if(curr_speed < max_speed)
		{
			curr_speed += 0.001f;
		}



		if(mode == 1)
		{

			// Sight counts only if gg is the first thing hit within 100 units; the count is not
			// reset when sight is lost, so more than 30 visible steps in total start an attack.
			gg_ray = my_ray(transform.position, gg.transform.position - transform.position, 100);

			if(gg_ray.collider != null)
			{
				if(gg_ray.collider.name == "gg")
				{
					shot_rel ++;
				}
			}
		

			if(shot_rel > 30)
			{
				curr_anim = "attack";
				shot_rel = 0;
			}




		// The approach stops within 3 units or while attacking.
		if(curr_anim != "attack" && Vector3.Distance(transform.position, gg_s.transform.position) > 3)
		{
			pps.move_to_target(gg_s.gameObject, curr_speed);
		}
		}
		

		if(mode == 2)
		{
			to_gg ++;

			// Mode 2 ends after 300 steps or within 3 units of the target; gg within 3 units
			// starts an attack in place of moving.
			if(to_gg == 300)
			{
				to_gg = 0;
				mode = 1;
			}

			if(Vector3.Distance(transform.position, target.transform.position) < 3)
			{
				to_gg = 0;
				mode = 1;
			}

			if(Vector3.Distance(transform.position, gg_s.transform.position) < 3)
			{
				curr_anim = "attack";
			}else
			{
				if(curr_anim != "attack")
				{
					pps.move_to_target(target, curr_speed);
				}
			}

		}

			if(curr_anim == "attack")
			{
				// Turns to face gg, then zeroes the pitch so that only yaw and roll follow.
				transform.rotation = Quaternion.Lerp(transform.rotation, 
				                                     Quaternion.LookRotation(gg_s.transform.position - transform.position), 0.3f);

				transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
			}
		

	
		}else
		{
			curr_anim = "idle";
			shock_time --;
		}


		


		if(curr_anim != pre_anim)
		{
			my_anim.CrossFadeInFixedTime(curr_anim, 0.35f);
			pre_anim = curr_anim;
		}
		
	}
	



	/// <summary>
	/// The bullet takes the body's rotation, so it flies where the enemy faces; gg within 2 units
	/// is also hit directly.
	/// </summary>
	void attack_start()
	{
		sound_controller_s.sound_play("sound_spider_hit", transform.position);

		GameObject the_fire = (GameObject)Instantiate(bullet, transform.position, transform.rotation);


		if(Vector3.Distance(transform.position, gg_s.transform.position) < 2)
		{
			gg_s.set_damage(10);
		}
	}

	RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		Debug.DrawRay(start_pos,((start_pos + dir) - start_pos).normalized * dist, Color.white);
		Debug.DrawRay(start_pos,((start_pos + dir) - start_pos).normalized * 0.1f, Color.blue);
		
		RaycastHit hit = new RaycastHit();
		Physics.Raycast(start_pos, ((start_pos + dir) - start_pos).normalized, out hit, dist, -65541);
		
		return hit;
	}

	/// <summary>
	/// The grid coordinate arrives as a Vector2 whose y becomes world z, while the target keeps its
	/// own height.
	/// </summary>
	void set_attack_end()
	{
		Vector2 free_coord = grid_creator_s.get_free_coord();
		target.transform.position = new Vector3(free_coord.x, target.transform.position.y, free_coord.y);
		pps.force_intervals();
		mode = 2;
		curr_anim = "run";
		shot_rel = 0;
	}

	public void set_damage(float value)
	{
		if(my_rigid != null)
		{
		hp -= value;
		
		// Knockback applies on every hit, whatever the mode.
		my_rigid.AddForce(my_camera.transform.forward*1000);
			
			if(hp <= 0)
			{
				// one_destroy stops a second lethal hit from spawning effects twice; the detached
				// target is removed as well.
				if(one_destroy == 0)
				{
					one_destroy = 1;
					Destroy(gameObject);
					Destroy(target);
					Instantiate(enemy1_end, transform.position, transform.rotation);
					Instantiate(blood_exp, transform.position, transform.rotation);

					sound_controller_s.sound_play("sound_enemy9_end", transform.position);


						// One roll decides whether all coin_need coins drop.
						if(coin_percent > Random.value*100)
						{
						for(int i = 0; i < coin_need; i++)
						{
							Instantiate(coin, transform.position, transform.rotation);							
						}
						}
				}
			}
		}
	}

	/// <summary>
	/// Shock applies in any mode and does not stop the bob.
	/// </summary>
	void shock_now(float value)
	{
		shock_time = value;
	
	}


}
