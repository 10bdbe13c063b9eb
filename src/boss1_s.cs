/*
 * Runs a boss fight one physics tick at a time, with an intro where the boss rises and faces the
 * player, then a main phase that alternates between chasing for melee and grabbing a column to
 * throw, and finally a death sequence that flashes the screen, fades to black and loads the
 * chapter select scene. FixedUpdate advances tick counters (first_rel, mode_rel, culumn_rel,
 * end_rel) and writes the wanted animation into curr_anim, and at its end a crossfade starts only
 * when that name has changed. Private methods such as end_cry, end_throw, event_throw and
 * set_attack_end are invoked by name from outside and feed back into the same fields. set_damage
 * scales incoming damage by difficulty, hp drives the health bar and the blood overlay, and OnGUI
 * draws the full-screen fades.
 */
using UnityEngine;

public class boss1_s : MonoBehaviour 
{

	/// <summary>
	/// The code treats 100 as full health: the bar scale is hp / 100, and the blood thresholds are
	/// 95, 50 and 20.
	/// </summary>
	public float hp = 10;
	/// <summary>
	/// curr_anim is the state requested this tick; pre_anim is the last one crossfaded, so the
	/// animator is told only on a change.
	/// </summary>
	private string curr_anim;
	private string pre_anim;
	public float max_speed = 0.05f;

	public GameObject mesh;
	private Animator my_anim;

	private int back_to_run;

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
	/// Chase gate: cleared when a melee attack starts, and set again through attack_end or end_cry.
	/// </summary>
	public int allow_run;

	private float grave_power;
	private RaycastHit grave_ray;
	private Vector3 move_dir;
	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;
	private GameObject my_breath;
	/// <summary>
	/// Cooldown in ticks for the attack_start sound, counted down only in the main phase.
	/// </summary>
	private int sound_rel;

	public GameObject boss1_bullet;
	public GameObject bullet_pos;
	/// <summary>
	/// 0 is chase and melee, 1 picks a random column, and 2 walks to the column, then grabs and
	/// throws it.
	/// </summary>
	public int to_column;
	private GameObject[] columns;
	private GameObject my_column;
	public int culumn_rel;
	private int start_grab;
	/// <summary>
	/// Ticks spent in the current chase phase; at 500 the boss switches to "cry".
	/// </summary>
	public int mode_rel;
	/// <summary>
	/// Counts end_cry calls; every second call switches between chasing and the column attack.
	/// </summary>
	private int jump_times;
	private Vector3 pos_for_freeze;
	public GameObject room_controller;
	private room_controller_s room_controller_s;
	/// <summary>
	/// Intro tick counter; the main phase logic runs once it passes 650.
	/// </summary>
	public int first_rel;
	private Collider my_coll;
	private int one_eff;
	public GameObject boss_first_eff;
	public GameObject boss_end_eff;
	private int one_eff2;

	/// <summary>
	/// Death sequence tick counter, driving the flash, blood pool, chapter prefab, fade and scene
	/// load.
	/// </summary>
	private int end_rel;
	public Texture2D white;
	private float white_alpha;

	public GameObject chapter;
	public Texture2D black;
	private float black_alpha;
	private GameObject boss_scaler;

	private Renderer blood_rend;
	private Renderer blood_rend1;
	private Renderer blood_rend2;
	private float blood_alpha;
	/// <summary>
	/// blood_alpha eases toward this each tick; set_damage sets it directly for a hit flash.
	/// </summary>
	private float target_alpha;
	public GameObject under_blood;

	public GameObject sound_step;

	void  Start()
	{
		blood_rend = GameObject.Find("Body_blood").GetComponent<Renderer>();
		blood_rend1 = GameObject.Find("Body_blood1").GetComponent<Renderer>();
		blood_rend2 = GameObject.Find("Body_blood2").GetComponent<Renderer>();
		sound_controller = GameObject.Find("sound_controller");
		sound_controller_s = sound_controller.GetComponent<sound_controller_s>();
		curr_anim = "idle";

		my_anim = mesh.GetComponent<Animator>();
		my_camera = GameObject.Find("camera_obj");
		pps = GetComponent<pps_obj_s>();
		gg_s = GameObject.Find("gg").GetComponent<gg_s>();
		my_rigid = GetComponent<Rigidbody>();
		allow_run = 1;
		my_coll = GetComponent<Collider>();
		// The collider stays off until the intro has lifted the boss to y 1.25.
		my_coll.enabled = false;
		room_controller_s = room_controller.GetComponent<room_controller_s>();
		boss_scaler = GameObject.Find("boss_scaler");
	}

	void  FixedUpdate()
	{
		// Each band eases target_alpha 2% per tick toward its value, and lower bands run after
		// higher ones; at hp 10 all three run, so the value ends near 0.7.
		if (hp < 100)
		{
			if (hp < 95)
			{
				target_alpha = Mathf.Lerp(target_alpha,0.2f,0.02f);
			}
			if (hp < 50)
			{
				target_alpha = Mathf.Lerp(target_alpha,0.5f,0.02f);
			}
			if (hp < 20)
			{
				target_alpha = Mathf.Lerp(target_alpha,0.7f,0.02f);
			}
		}
		// Closes half the gap each tick: from 0 toward 0.7 it reads 0.35, 0.525, 0.6125 and so on.
		blood_alpha = Mathf.Lerp(blood_alpha,target_alpha,0.5f);
		blood_rend.material.SetColor("_Color",new Color(1,1,1,blood_alpha));
		blood_rend1.material.SetColor("_Color",new Color(1,1,1,blood_alpha));
		blood_rend2.material.SetColor("_Color",new Color(1,1,1,blood_alpha));
		if (hp > 0)
		{
			// The room controller's start_fight flag gates the intro; the main phase below depends
			// only on first_rel.
			if (room_controller_s.start_fight == 1)
			{				
				if (hp < 0)
				{
					hp = 0;
				}
				// Health bar: hp 40 gives a vertical scale of 0.4.
				boss_scaler.transform.localScale = new Vector3(1,hp / 100,1);
				// One-time fight setup. Saved progress only ever rises to 2, and the breath sound
				// is parented so it follows the boss until it is destroyed at death.
				if (one_eff == 0)
				{
					one_eff = 1;
					if (PlayerPrefs.GetFloat("CW4_clear") < 2)
					{
						PlayerPrefs.SetFloat("CW4_clear",2);
					}
					my_breath = sound_controller_s.sound_play("sound_boss1_breath",transform.position);
					my_breath.transform.parent = transform;
					GameObject first_eff = Instantiate(boss_first_eff,transform.position,transform.rotation) as GameObject;
					first_eff.transform.parent = transform;
					GameObject.Find("boss_flask").SendMessage("start_fight");
				}
				// Intro timeline: ticks 1 to 499 play "grabbed", 500 plays "cry", and 649 plays
				// "run" and enables chasing. The boss rises 0.01 per tick until y 1.25.
				first_rel ++;
				if (first_rel < 650)
				{
					if (transform.position.y < 1.25f)
					{
						transform.position += new Vector3(0,0.01f,0); 
					}
					else
					{
						my_coll.enabled = true;
					}
					transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(gg_s.transform.position - transform.position),0.3f);
					// Keeps only the yaw, with a 5 degree offset, so the boss stays upright while
					// it turns toward its target.
					transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y - 5,transform.rotation.eulerAngles.z); 
					if (first_rel < 500)
					{
						curr_anim = "grabbed";
					}
					gg_s.camera_quake(0.4f);
					if (first_rel == 500)
					{
						curr_anim = "cry";
					}
					if (first_rel == 649)
					{
						curr_anim = "run";
						allow_run = 1;
					}
				}
			}
			if (first_rel > 650)
			{
				mode_rel ++;
				if (mode_rel == 500)
				{
					curr_anim = "cry";
				}
				// Pins the mesh's local z to 0 so that its forward offset from the root doesn't
				// build up.
				mesh.transform.localPosition = new Vector3(mesh.transform.localPosition.x,mesh.transform.localPosition.y,0);
				if (sound_rel > 0)
				{
					sound_rel --;
				}
				// Speed ramps up 0.001 per tick; the default max of 0.05 is reached after about 50
				// ticks.
				if (curr_speed < max_speed)
				{
					curr_speed += 0.001f;
				}
				// set_attack_end raises attack_end; it is consumed here on the next tick to allow
				// chasing again.
				if (attack_end == 1)
				{
					attack_end = 0;
					allow_run = 1;
				}
				// While "cry" plays, no movement or attack decision is made; end_cry decides what
				// comes next.
				if (curr_anim != "cry")
				{
					if (to_column == 0)
					{
						// Beyond 3 units the boss chases through pps. Within 3 units it attacks,
						// and allow_run stays 0 so the attack isn't interrupted until attack_end
						// arrives.
						if (Vector3.Distance(transform.position,gg_s.transform.position) > 3)
						{
							if (allow_run == 1 && curr_anim != "get_hit")
							{
								curr_anim = "run";
								pps.move_to_target(gg_s.gameObject,curr_speed);
							}
						}
						else
						{
							if (curr_anim != "get_hit")
							{
								allow_run = 0;
								curr_anim = "attack";
							}
						}
					}
					if (to_column == 1)
					{
						// Columns are searched by tag each time. If none remain, the boss goes
						// back to chasing and its phase timer is reset.
						columns = GameObject.FindGameObjectsWithTag("boss1_column");
						if (columns.Length > 0)
						{
							// Ceil(value * n) - 1 maps to 0..n-1; a Random.value of exactly 0
							// gives 0.
							my_column = columns[Mathf.Max(0,(int)Mathf.Ceil(Random.value*columns.Length)-1)];
							// Setting 2 here lets the block below start on this same tick.
							to_column = 2;
							culumn_rel = 0;
							start_grab = 0;
						}
						else
						{
							to_column = 0;
							curr_anim = "run";
							mode_rel = 0;
						}
					}
					if (to_column == 2)
					{
						// start_grab latches once the boss is within 1.3 units, so the grab
						// continues even after the column moves away.
						if (Vector3.Distance(transform.position,my_column.transform.position) > 1.3f && start_grab == 0)
						{
							if (allow_run == 1)
							{
								curr_anim = "run";
								pps.move_to_target(my_column,curr_speed);
							}
						}
						else
						{
							start_grab = 1;
							culumn_rel ++;
							// Grab timeline by tick: 1 freezes the position, 1 to 49 turn toward
							// the column, 51 to 299 shake it, 301 turns off its collider, 302
							// parents it to the hand, 301 to 349 pull it into the hand, 350 to 499
							// aim, and after 500 throw.
							if (culumn_rel == 1)
							{
								pos_for_freeze = transform.position;
								sound_controller_s.sound_play("sound_boss1_shake",transform.position);
							}
							if (culumn_rel == 50)
							{
								my_column.SendMessage("on_eff");
							}
							// The position is re-pinned every tick of the grab, so the boss stays
							// where it started grabbing.
							transform.position = pos_for_freeze;
							if (culumn_rel < 50)
							{
								curr_anim = "column";
								transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(my_column.transform.position - transform.position),0.3f);
								transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y - 5,transform.rotation.eulerAngles.z); 
							}
							if (culumn_rel > 50 && culumn_rel < 300)
							{
								curr_anim = "shake";
								float jitter = 0.03f;
								my_column.transform.position -= new Vector3(jitter,0,jitter);
								// Moves -0.03 and then adds a random 0 to 0.06 on x and z, a net
								// step of -0.03 to +0.03 per tick.
								my_column.transform.position += new Vector3(Random.value * (jitter * 2),0,Random.value * (jitter * 2));
								my_column.transform.Rotate(0,0,7);
								transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(my_column.transform.position - transform.position),0.3f);
								transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y - 5,transform.rotation.eulerAngles.z); 
								gg_s.SendMessage("camera_quake",0.1f);
							}
							if (culumn_rel == 301)
							{
								my_column.GetComponent<MeshCollider>().enabled = false;
							}
							if (culumn_rel == 302)
							{
								GameObject hand_bone = GameObject.Find("hand_bone");
								my_column.transform.parent = hand_bone.transform;
								gg_s.SendMessage("camera_quake",2f);
								sound_controller_s.sound_play("sound_boss1_grab",transform.position);
							}
							if (culumn_rel > 300 && culumn_rel < 350)
							{
								transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(gg_s.transform.position - transform.position),0.07f);
								transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y,transform.rotation.eulerAngles.z); 
								// Eases the carried column 10% per tick toward a fixed offset in
								// the hand bone's local space.
								my_column.transform.localPosition = Vector3.Lerp(my_column.transform.localPosition,new Vector3(-0.55f,0.29f,-1.38f),0.1f);
								curr_anim = "grab";
							}
							if (culumn_rel == 400)
							{
								my_column.SendMessage("on_eff");
							}
							if (culumn_rel > 350 && culumn_rel < 500)
							{
								curr_anim = "grabbed";
								transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(gg_s.transform.position - transform.position),0.07f);
								transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y,transform.rotation.eulerAngles.z); 
							}
							if (culumn_rel == 500)
							{
								sound_controller_s.sound_play("sound_boss1_attack",transform.position);
							}
							if (culumn_rel > 500)
							{
								transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(gg_s.transform.position - transform.position),0.3f);
								transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y,transform.rotation.eulerAngles.z); 
								curr_anim = "throw";
							}
						}
					}
					if (curr_anim == "attack")
					{
						transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(gg_s.transform.position - transform.position),0.3f);
						transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y,transform.rotation.eulerAngles.z); 
					}
				}
			}
		}
		else
		{
			// Death branch, run on every tick once hp is 0 or less.
			gg_s.SendMessage("set_invis");
			end_rel ++;
			// The white flash rises 0.005 per tick, reaching about 1 by tick 200, then falls at
			// the same rate.
			if (end_rel < 200)
			{
				if (white_alpha < 1)
				{
					white_alpha += 0.005f;
				}
				gg_s.camera_quake(1f);
			}
			else
			{
				if (white_alpha > 0)
				{
					white_alpha -= 0.005f;
				}
			}
			// At tick 100 a blood pool is spawned as a child at a fixed local offset, and the
			// object named "eff" is removed.
			if (end_rel == 100)
			{
				GameObject eff1 = Instantiate(under_blood,transform.position,under_blood.transform.rotation) as GameObject;
				eff1.transform.position = new Vector3(eff1.transform.position.x,0.02f,eff1.transform.position.z);
				eff1.transform.parent = transform;
				eff1.transform.localPosition = new Vector3(0.07729363f, -0.9208884f, -1.563346f);
				Destroy(GameObject.Find("eff"));
			}
			// At tick 700 saved progress only ever rises to 3. The achievement needs difficulty 3
			// and a player hp of exactly 100.
			if (end_rel == 700)
			{
				if (PlayerPrefs.GetFloat("CW4_clear") < 3)
				{
					PlayerPrefs.SetFloat("CW4_clear",3);
				}
				Instantiate(chapter,transform.position,transform.rotation);
				sound_controller_s.sound_play("sound_start_fight",transform.position);
				if (gg_s.diff_level == 3f && gg_s.hp == 100f)
				{
					GameObject.Find("ach_controller").SendMessage("unlock","fallen_priest");
				}
			}
			// Black rises 0.003 per tick from tick 801 and passes 1.3 after about 434 ticks, near
			// tick 1234, when the scene loads.
			if (end_rel > 800)
			{
				black_alpha += 0.003f;
			}
			if (black_alpha > 1.3f)
			{
				Application.LoadLevel("chapter_select");
			}
			// One-time death setup: the collider turns off, the boss sinks 0.05 and tilts, an
			// effect spawns and the breath loop is destroyed.
			if (one_eff2 == 0)
			{
				my_coll.enabled = false;
				transform.position -= new Vector3(0,0.05f,0);
				transform.Rotate(5,0,-3);
				
				one_eff2 = 1;
				Instantiate(boss_end_eff,transform.position,transform.rotation);
				Destroy(my_breath);
				sound_controller_s.sound_play("sound_boss1_end",transform.position);
			}
			if (end_rel == 100)
			{
				GameObject.Find("music_controller").SendMessage("play_ambient");
				GameObject.Find("music_controller").SendMessage("play_finish_mus");
			}
			curr_anim = "end";
		}

		// Crossfading only on a change keeps the same state from restarting every tick.
		if (curr_anim != pre_anim)
		{
			my_anim.CrossFadeInFixedTime(curr_anim,0.75f);
			pre_anim = curr_anim;
		}
	}

	/// <summary>
	/// Melee hit check: within 4 units, damage is 10, 30 or 50 by difficulty.
	/// </summary>
	void  attack_event()
	{
		if (Vector3.Distance(transform.position,gg_s.transform.position) < 4)
		{
			if (gg_s.diff_level == 1)
			{
				gg_s.SendMessage("set_damage",10);
			}
			if (gg_s.diff_level == 2)
			{
				gg_s.SendMessage("set_damage",30);
			}
			if (gg_s.diff_level == 3)
			{
				gg_s.SendMessage("set_damage",50);
			}
		}
	}

	void  end_jump()
	{
		sound_controller_s.sound_play("sound_titan_quake",transform.position);
		sound_controller_s.sound_play("sound_boss4_step",transform.position);
		gg_s.SendMessage("camera_quake",1f);
	}

	void  event_sound_attack()
	{
		sound_controller_s.sound_play("sound_boss1_attack",transform.position);
	}

	void  event_sound_jump()
	{
		sound_controller_s.sound_play("sound_boss1_jump",transform.position);
	}

	/// <summary>
	/// Plays the sound at most once per 100 ticks of sound_rel.
	/// </summary>
	void  attack_start()
	{
		if (sound_rel == 0)
		{
			sound_rel = 100;
			sound_controller_s.sound_play("sound_attack2",transform.position);
		}
	}

	void  event_throw()
	{
		// Detaches the column from the hand bone before telling it to fly.
		my_column.transform.parent = null;
		my_column.SendMessage("now_throw");
	}

	void  event_dead()
	{
		gg_s.camera_quake(2f);
	}

	void  event_step()
	{
		sound_controller_s.sound_play("sound_boss4_step",transform.position);
		gg_s.camera_quake(0.4f);
	}

	void  end_throw()
	{
		curr_anim = "cry";
	}

	/// <summary>
	/// Counts only after tick 900. On every second call pps intervals are forced and the phase
	/// flips: chasing goes to picking a column, or the column attack goes back to chasing with
	/// mode_rel reset.
	/// </summary>
	void  end_cry()
	{
		if (first_rel > 900)
		{
			jump_times ++;
			if (jump_times == 2)
			{
				jump_times = 0;
				pps.force_intervals();
				curr_anim = "run";
				allow_run = 1;
				if (to_column > 0)
				{
					to_column = 0;
					mode_rel = 0;
				}
				else
				{
					to_column = 1;
				}
			}
		}
	}

	//ライン表示兼コリジョン取得
	RaycastHit  my_ray( Vector3 start_pos,  Vector3 dir,  float dist)
	{
		// (start_pos + dir - start_pos) is just dir; layer mask -5 leaves out layer 2 only. On a
		// miss, the returned hit has a null collider.
		Debug.DrawRay(start_pos,(start_pos + dir - start_pos).normalized * dist,Color.white);
		Debug.DrawRay(start_pos,(start_pos + dir - start_pos).normalized * 0.1f,Color.blue);
		RaycastHit coll_ray;
		Physics.Raycast(start_pos,(start_pos + dir - start_pos).normalized,out coll_ray,dist,-5);
		return coll_ray;
	}

	void  set_attack_end()
	{
		attack_end = 1;
	}

	/// <summary>
	/// Fires three bullets from bullet_pos, at +45, -45 and 0 degrees of yaw from the boss's
	/// facing.
	/// </summary>
	void  event_shot()
	{
		sound_controller_s.sound_play("sound_boss1_shot",transform.position);
		GameObject bullet = Instantiate(boss1_bullet,bullet_pos.transform.position,transform.rotation) as GameObject;
		bullet.transform.Rotate(0,45,0);
		bullet = Instantiate(boss1_bullet,bullet_pos.transform.position,transform.rotation) as GameObject;
		bullet.transform.Rotate(0,-45,0);
		bullet = Instantiate(boss1_bullet,bullet_pos.transform.position,transform.rotation) as GameObject;
	}

	/// <summary>
	/// The later checks overwrite the earlier ones, so the highest threshold passed wins: hp 96
	/// gives 0.1, hp 85 gives 0.6, and hp 70 or lower leaves it unchanged. A value of 30 at
	/// difficulty 2 removes about 1.67 hp.
	/// </summary>
	public void  set_damage(float value)
	{
		if (my_rigid != null)
		{
			if (hp > 70)
			{
				target_alpha = 1;
			}
			if (hp > 80)
			{
				target_alpha = 0.6f;
			}
			if (hp > 90)
			{
				target_alpha = 0.3f;
			}
			if (hp > 95)
			{
				target_alpha = 0.1f;
			}
			if (gg_s.diff_level == 1)
			{
				hp -= value / 15;
			}
			if (gg_s.diff_level == 2)
			{
				hp -= value / 18;
			}
			if (gg_s.diff_level == 3)
			{
				hp -= value / 20;
			}
		}
	}

	void  shock_now()
	{
	}

	void  OnGUI(){
		if (white_alpha != 0)
		{
			// Depth -10000 puts the overlays in front of other GUI. Black is drawn after white, so
			// it covers it.
			GUI.depth = -10000;
			GUI.color = new Color(1, 1, 1, white_alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), white);
		}
		if (black_alpha != 0)
		{
			GUI.depth = -10000;
			GUI.color = new Color(1, 1, 1, black_alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black);
		}
	}

}//class
