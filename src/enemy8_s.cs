/*
 * A wall-climbing enemy driven by a per-physics-step state machine held in start_jump: -1 on the
 * floor, 0 waiting for now_jump, 1 leaping onto a wall, 2 crawling on it, 3 dropping back down. On
 * the floor it chases gg through pps_obj_s.move_to_target and switches to attack within 1.3 units.
 * While it runs, two diagonal rays count wall sightings and start a leap once a random threshold
 * is passed. Methods such as now_jump and set_attack_end only set flags that FixedUpdate picks up
 * on a later step. curr_anim is the single animation choice and is cross-faded only when it
 * changes.
 */
using UnityEngine;

public class enemy8_s : MonoBehaviour {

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

	RaycastHit front_ray, left_ray, right_ray;
	RaycastHit under_ray;
	int to_wall_rel;
	/// <summary>
	/// Shared count of steps in which either side ray saw a climbable wall; it is reset to 0 only
	/// on landing after a drop.
	/// </summary>
	public int see_wall;


	Vector3 jump_target, rot_target;
	string side;


	/// <summary>
	/// on_wall_rel counts steps since reaching the wall: steps 1 to 29 only finish the rotation,
	/// crawling starts from step 31, and step 30 does neither.
	/// </summary>
	int start_jump = -1, on_wall_rel;

	int move_on_wall;

	/// <summary>
	/// 0 means no turn, 1 pitches over an edge, 2 pitches up onto an obstacle ahead; each turn
	/// lasts 18 steps counted by turn_rel.
	/// </summary>
	int start_turn;
	int turn_rel;



	Collider my_collider;
	RaycastHit wall_ray;

	Quaternion new_rot;

	/// <summary>
	/// Random thresholds between 50 and 150 that see_wall must exceed before a leap toward the left
	/// or right ray respectively.
	/// </summary>
	float need_see_wall1, need_see_wall2;
	public LayerMask work_layer;

	float walk_time;

	/// <summary>
	/// Drop sub-state: 0 waits for now_jump, 1 picks a landing point, 2 glides there, 3 has landed.
	/// </summary>
	int second_jump;
	RaycastHit free_place1, free_place2, free_place3, free_place4;
	int on_column;


	public LayerMask wall_layer;
	/// <summary>
	/// Steps to crawl on the wall (50 to 350) before a drop is allowed; halfway through, one bullet
	/// is fired.
	/// </summary>
	float need_walk_time;

	public GameObject test_obj;

	public LayerMask floor_layer;

	GameObject sound_controller;
	sound_controller_s sound_controller_s;
	GameObject my_breath;
	int sound_rel;

	public GameObject coin;
	public int coin_need;
	public float coin_percent = 50f;

	public GameObject bullet;
	public GameObject centr;

	/// <summary>
	/// While above 0, every behaviour is suspended and the value counts down by one per step.
	/// </summary>
	float shock_time;




	void  Start () {
		curr_anim = "idle";
		my_anim = mesh.GetComponent<Animator>();
		my_camera = GameObject.Find("camera_obj");
		pps = GetComponent("pps_obj_s") as pps_obj_s;
		gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;
		my_rigid = GetComponent("Rigidbody") as Rigidbody;
		my_collider = GetComponent("Collider") as Collider;
		need_see_wall1 = Random.value * 100 + 50;
		need_see_wall2 = Random.value * 100 + 50;
		need_walk_time = Random.value * 300 + 50;
		allow_run = 1;

		sound_controller = GameObject.Find("sound_controller");
		sound_controller_s = sound_controller.GetComponent("sound_controller_s") as sound_controller_s;
		// The breath sound is parented to the enemy so it follows it.
		my_breath = sound_controller_s.sound_play("sound_spider_breath", transform.position);
		my_breath.transform.parent = transform;
		
		// Places the enemy at floor height; the drop landing later sets y to 0.65.
		transform.position = new Vector3(transform.position.x, 0.66f, transform.position.z);

		// Difficulty scales hp by 25%: with the default 10, level 1 gives 7.5 and level 3 gives
		// 12.5, and other levels keep 10.
		if(gg_s.diff_level == 1)
		{
			hp -= hp* 0.25f;
		}
		if(gg_s.diff_level == 3)
		{
			hp += hp* 0.25f;
		}
		
		
	}







	
	void FixedUpdate () {

		// Everything up to the matching else runs only when not shocked; a shocked enemy just
		// idles while shock_time counts down.
		if(shock_time <= 0)
		{
		if(sound_rel > 0)
		{
			sound_rel--;
		}

		// Wall detection runs only in the floor state and only while the run animation is chosen.
		if(start_jump == -1)
		{
		if(curr_anim == "run")
		{
			// side is cleared on each run step so that the right ray is tested only when the left
			// ray did not start a leap on this step.
			side = string.Empty;

			// The left ray points forward-left (forward minus right) and the right ray
			// forward-right, both 5 units long on work_layer.
			left_ray = my_ray(transform.position, -(transform.right -transform.forward)*1, 5);
			right_ray = my_ray(transform.position,(transform.right + transform.forward)*1, 5);

			if(left_ray.collider != null)
			{
				// Walls and both gate tags count as climbable, but an object named column never
				// does.
				if(left_ray.collider.tag == "pps_collider" || left_ray.collider.tag == "tag_second_gate" || left_ray.collider.tag == "tag_first_gate")
				{
				if(left_ray.collider.name != "column")
				{
					// Each step with a wall in view adds one: with need_see_wall1 at 80, the leap
					// starts on the 81st such step, and steps counted by the right ray add to the
					// same total.
					see_wall++;
					if(see_wall > need_see_wall1)
					{
						sound_controller_s.sound_play("sound_spider_jump", transform.position);
						curr_anim = "jump";
						// The hit point lifted to y 1.6 becomes the landing spot, and the wall
						// normal sets the pose; start_jump 0 waits for now_jump, while allow_run 0
						// stops the chase in the meantime.
						jump_target = left_ray.point;
						rot_target = left_ray.normal;
						start_jump = 0;
						jump_target = new Vector3 (jump_target.x, 1.6f, jump_target.z);
						side = "left";
						// As a trigger, the collider no longer collides physically with the wall
						// during the climb; the drop turns this back off.
						my_collider.isTrigger = true;

						need_see_wall1 = Random.value * 100 + 50;
						need_see_wall2 = Random.value * 100 + 50;
						allow_run = 0;

						}	
					}
				}
			}

			if(side == string.Empty || side == null)
			{

			if(right_ray.collider != null)
			{
				if(right_ray.collider.tag == "pps_collider" || right_ray.collider.tag == "tag_second_gate" || right_ray.collider.tag == "tag_first_gate")
				{
				if(right_ray.collider.name != "column")
				{
					see_wall++;
					if(see_wall > need_see_wall2)
					{
						sound_controller_s.sound_play("sound_spider_jump", transform.position);
						curr_anim = "jump";
						jump_target = right_ray.point;
						rot_target = right_ray.normal;
						start_jump = 0;
						jump_target = new Vector3 (jump_target.x, 1.6f, jump_target.z);
						side = "right";
						my_collider.isTrigger = true;

						need_see_wall1 = Random.value * 100 + 50;
						need_see_wall2 = Random.value * 100 + 50;
						allow_run = 0;

						}
					}
				}
			}
				
			}
		}
		
		}
		//jump
		if(start_jump == 1)
		{
			// Moves 7% of the remaining distance per step: from 5 units away it is within 0.6
			// after 30 steps (5 × 0.93^30 ≈ 0.57).
			transform.position = Vector3.Lerp(transform.position, jump_target, 0.07f);

			// LookRotation of the wall normal faces away from the wall; fixed Euler offsets for
			// each side turn that into the crawling pose, with an extra 180-degree pitch on the
			// right side.
			new_rot = Quaternion.LookRotation(rot_target);
			if(side == "left")
			{
				new_rot = Quaternion.Euler(new_rot.eulerAngles.x, new_rot.eulerAngles.y - 90f, new_rot.eulerAngles.z - 90f);
			}
			if(side == "right")
			{
				new_rot = Quaternion.Euler(new_rot.eulerAngles.x + 180f, new_rot.eulerAngles.y - 90f, new_rot.eulerAngles.z - 90f);
			}
			
				
				transform.rotation = Quaternion.Lerp(transform.rotation, new_rot, 0.1f);

				

			// Within 0.6 of the spot the leap is finished, and the crawl starts with cleared
			// counters.
			if(Vector3.Distance(transform.position, jump_target) < 0.6f)
			{
				start_jump = 2;
				curr_anim = "idle";
				on_wall_rel = 0;
				move_on_wall = 1;

				walk_time = 0;

			}




		}

		//on wall
		if(start_jump == 2)
		{
			on_wall_rel++;
			if(on_wall_rel < 30)
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, new_rot, 0.1f);
			}
			if(on_wall_rel > 30)
			{
				// A short ray along the body's down axis looks for a surface; with none, the enemy
				// slides 0.04 per step along its own down axis, because Translate defaults to
				// local space.
				wall_ray = my_ray(transform.position, -transform.up*1, 0.6f);
				
				if(wall_ray.collider == null)
				{
					transform.Translate(-Vector3.up*0.04f);
				}

				// on_column is recomputed each step and blocks the drop while the surface below is
				// a column.
				on_column = 0;

				if(wall_ray.collider != null)
				{
					if(wall_ray.collider.name == "column")
					{
						on_column = 1;

						mesh.transform.localPosition = Vector3.Lerp(mesh.transform.localPosition, new Vector3(0,-0.1f,-0.28f), 0.2f);
					}
				}

				// The mesh eases toward a local height of -0.5 each step; the drop requires it to
				// be below -0.4.
				mesh.transform.localPosition = Vector3.Lerp(mesh.transform.localPosition, new Vector3(0,-0.5f,-0.28f), 0.1f);


				// walk_time is a whole number counted up from 0, so this equality holds on exactly
				// one step per climb: with need_walk_time 181.4 it fires at walk_time 91.
				if(walk_time == Mathf.Ceil(need_walk_time/2))
				{
					// The bullet spawns at centr with the body's rotation, and its launch sound is
					// parented to it so the sound travels with the bullet.
					GameObject the_bullet = (GameObject)Instantiate(bullet, centr.transform.position, transform.rotation);
					GameObject the_sound = sound_controller_s.sound_play("sound_cocoon_shot", transform.position);
					the_sound.transform.parent = the_bullet.transform;
					sound_controller_s.sound_play("sound_cocoon_bullet", transform.position);
				}
							



			if(move_on_wall == 1)
			{
				curr_anim = "run";

				transform.Translate(Vector3.forward*0.03f);

				walk_time ++;

					// The drop starts only once the walk time is exceeded, the enemy is off a
					// column and the mesh has settled; need_walk_time is re-rolled for the next
					// climb.
					if(walk_time > need_walk_time && on_column == 0)
					{
					    if(mesh.transform.localPosition.y < -0.4f)
						{
							start_jump = 3;
							second_jump = 0;

							need_walk_time = Random.value * 300 + 50;
						}
					}
			}

		
				// front_ray looks ahead from one unit above the body, and under_ray looks down
				// from just behind the centre. The edge test comes first, so it wins when both
				// rays fire on the same step.
				front_ray = my_ray(transform.position + transform.up*1,transform.forward*1,1);
				under_ray = my_ray(transform.position - transform.forward*0.25f, -transform.up*1, 1.3f);

				 if(under_ray.collider == null && start_turn == 0)
				{
					start_turn = 1;
					turn_rel = 0;
				}

				if(front_ray.collider != null && start_turn == 0)
				{
					start_turn = 2;
					turn_rel = 0;
				}

				// A turn pitches 5 degrees and moves 0.03 forward per step for 18 steps, 90
				// degrees in all: positive pitch wraps over an edge, and negative pitch climbs
				// onto the obstacle ahead.
				if(start_turn == 1)
				{
				if(turn_rel < 18)
				{
					turn_rel++;
					transform.Rotate(5,0,0);

					transform.Translate(Vector3.forward*0.03f);

				}else
				{
					start_turn = 0;
					turn_rel = 0;
					move_on_wall = 1;
				}
				}
			
			
				if(start_turn == 2)
				{
				if(turn_rel < 18)
				{
					turn_rel++;
					transform.Rotate(-5,0,0);

					transform.Translate(Vector3.forward*0.03f);

				}else
				{
					start_turn = 0;
					turn_rel = 0;
					move_on_wall = 1;
				}
				}
			}

		}

		//jump down from wall
		if(start_jump == 3)
		{
			// Nothing moves in the drop state until now_jump sets second_jump to 1.
			curr_anim = "jump";

			if(second_jump == 1)
			{
				// Casts along the body's up axis minus world up, up to 5 units on floor_layer;
				// only a hit on one of the named ground objects replaces jump_target, otherwise
				// the old wall spot stays the target.
				free_place1 = my_ray2(transform.position, (transform.up - new Vector3(0,1,0))*1, 5);


					if(free_place1.collider != null)
					{
					if(free_place1.collider.name == "low_plane" || free_place1.collider.name == "chapter3_terr" || free_place1.collider.name == "chapter4_terr")
					{
						jump_target = free_place1.point;
					}
					}
				

			


				my_collider.isTrigger = false;


				second_jump = 2;
			}

			if(second_jump == 2)
			{
				// Eases 5% of the way per step: from 5 units away it is within 1 after 32 steps (5
				// × 0.95^32 ≈ 0.97).
				transform.position = Vector3.Lerp(transform.position, jump_target , 0.05f);

				// Roll eases back to 0 while pitch and yaw are kept, and the mesh lowers to its
				// floor offset.
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0),0.25f);

				mesh.transform.localPosition = Vector3.Lerp(mesh.transform.localPosition, new Vector3(0,-0.66f,-0.28f), 0.2f);


					if(Vector3.Distance(transform.position, jump_target) < 1)
					{
						// Landing snaps to floor height and clears every climb counter, so the
						// floor state starts again with a fresh wall count.
						transform.position = new Vector3(transform.position.x, 0.65f, transform.position.z);

						second_jump = 3;

						start_jump = -1;

						see_wall = 0;
						turn_rel = 0;
						on_wall_rel = 0;
						walk_time = 0;
						move_on_wall = 0;

						allow_run = 1;
						start_turn = 0;
						
					}
			}


		}




		// Speed ramps up by 0.001 per step: with max_speed 0.05, full speed is reached after 50
		// steps.
		if(curr_speed < max_speed)
		{
			curr_speed += 0.001f;
		}


		// set_attack_end only raises a flag; this step turns running back on.
		if(attack_end == 1)
		{
			attack_end = 0;
			allow_run = 1;
		}

		if(allow_run == 1)
		{
		if(start_jump == -1)
		{
			// Farther than 1.3 it chases; closer than that it attacks and stops chasing until
			// set_attack_end or set_damage sets allow_run again.
			if(Vector3.Distance(transform.position, gg_s.transform.position) > 1.3f)
			{
				if(allow_run == 1 && curr_anim != "get_hit")
				{
					curr_anim = "run";
					pps.move_to_target(gg_s.gameObject, curr_speed);

				}
			}else
			{
				if(curr_anim != "get_hit")
				{
				allow_run = 0;
				curr_anim = "attack";
				}
			}
		}
		}

		// get_hit eases the yaw to the camera's yaw plus 180 degrees; after 20 steps it switches
		// to idle within 1 unit of gg, otherwise to run.
		if(curr_anim == "get_hit")
		{
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(transform.rotation.eulerAngles.x, 180+my_camera.transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z), 0.3f);

			back_to_run ++;

			if(back_to_run > 20)
			{
				if(Vector3.Distance(transform.position, gg_s.transform.position) < 1)
				{
					curr_anim = "idle";
				}else
				{
				curr_anim = "run";
				}
			}

		}

		// While attacking, the enemy keeps easing to face back along the camera's view.
		if(curr_anim == "attack")
		{
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(transform.rotation.eulerAngles.x, 180+my_camera.transform.rotation.eulerAngles.y,transform.rotation.eulerAngles.z), 0.3f);
		}



		}else
		{
			curr_anim = "idle";
			shock_time --;
		}




		// Cross-fading only on a change keeps the 0.35 s blend from restarting on every step.
		if(curr_anim != pre_anim)
		{
			my_anim.CrossFadeInFixedTime(curr_anim, 0.35f);
			pre_anim = curr_anim;
		}

	}




	void attack_event()
	{
		// Damage lands only if gg is still within the 1.3 range used to start the attack.
		if(Vector3.Distance(transform.position, gg_s.transform.position) < 1.3)
		{
			gg_s.set_damage(10f);
		}
	}

	void start_attack()
	{

		// sound_rel lets the hit sound play at most once per 30 unshocked steps.
		if(sound_rel == 0)
		{
			sound_rel = 30;
		sound_controller_s.sound_play("sound_spider_hit", transform.position);
		}
	}

	/// <summary>
	/// Casts against work_layer and draws the ray for the editor; on a miss the hit's collider is
	/// null, which every caller checks.
	/// </summary>
	RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		Debug.DrawRay(start_pos,((start_pos + dir) - start_pos).normalized * dist, Color.white);
		Debug.DrawRay(start_pos,((start_pos + dir) - start_pos).normalized * 0.1f, Color.blue);

		RaycastHit hit = new RaycastHit();
		Physics.Raycast(start_pos, ((start_pos + dir) - start_pos).normalized, out hit, dist, work_layer);

		return hit;
	}

	/// <summary>
	/// Same as my_ray but against floor_layer, and used to find the landing point.
	/// </summary>
	RaycastHit my_ray2(Vector3 start_pos, Vector3 dir, float dist)
	{
		Debug.DrawRay(start_pos,((start_pos + dir) - start_pos).normalized * dist, Color.white);
		Debug.DrawRay(start_pos,((start_pos + dir) - start_pos).normalized * 0.1f, Color.blue);
		
		RaycastHit hit = new RaycastHit();
		Physics.Raycast(start_pos, ((start_pos + dir) - start_pos).normalized, out hit, dist, floor_layer);
		
		return hit;
	}
	

	void set_attack_end()
	{
		attack_end = 1;
	}

	/// <summary>
	/// Advances the leap from 0 to 1 and arms the drop; second_jump is only read while start_jump
	/// is 3.
	/// </summary>
	void now_jump()
	{
		if(start_jump == 0)
		{
			start_jump = 1;
		}

		second_jump = 1;

		sound_controller_s.sound_play("sound_spider_jump", transform.position);
	}


	public void set_damage(float value)
	{
		if(my_rigid != null)
		{
		hp -= value;

			// A knockback of 1000 along the camera's forward applies only on the floor; allow_run
			// 1 lets the chase resume.
			if(start_jump == -1)
			{
				my_rigid.AddForce(my_camera.transform.forward*1000);
			}
			allow_run = 1;
			

			if(hp <= 0)
			{
				// one_destroy stops a second lethal hit from spawning effects and coins again
				// before the destroy takes effect; Destroy is deferred, so transform is still
				// valid for the spawns below.
				if(one_destroy == 0)
				{
					one_destroy = 1;
					Destroy(gameObject);
					Instantiate(blood_exp, transform.position, transform.rotation);
					Instantiate(enemy1_end, transform.position, transform.rotation);

					sound_controller_s.sound_play("sound_monster_end2", transform.position);

					//instantiate coin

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
	/// Shock takes hold only in the floor state; allow_run 1 lets the chase resume when it ends.
	/// </summary>
	void shock_now(float value)
	{
		if(start_jump == -1)
		{
		 shock_time = value;
		 allow_run = 1;
		}
	}



}
