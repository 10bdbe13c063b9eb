/*
 * Runs one boss fight as a per-tick state machine in FixedUpdate, with every counter counting
 * physics ticks. The fight begins with an intro that waits for room_controller_s.start_fight, then
 * cycles through `mode`: 1 chases the player, 2 does melee lunges, 3 leaps to a perch, shoots and
 * slams down, and 4 fires rings of rays from the centre. Parameterless callbacks invoked by name
 * from outside (impact1-3, attack_end, now_jump, event_step) set counters and flags that the next
 * ticks consume. set_damage lowers hp, and at zero hp a death sequence fades the screen and loads
 * the chapter select scene. Code picks an animation by writing curr_anim, and FixedUpdate applies
 * it once at the end of each tick.
 */
using UnityEngine;

public class boss3_s : MonoBehaviour {
	
	private int i;
	private pps_obj_s pps;
	private GameObject gg;
	private gg_s gg_s;
	private string curr_anim;
	private string pre_anim;
	public GameObject mesh;
	private Animator my_anim;

	/// <summary>
	/// Ticks spent chasing in mode 1 since the last reset; at 100 the boss switches to melee even
	/// if it is still far away.
	/// </summary>
	private int rel;
	/// <summary>
	/// Remaining ticks of a lunge, set to 30 by impact1-3; while it counts down it also serves as
	/// the forward speed.
	/// </summary>
	private int impact_rel;
	private Vector3 target_pos;
	/// <summary>
	/// Spawn height, used as the height of target_pos.
	/// </summary>
	private float y_coord;
	private Quaternion target_rot;
	private Rigidbody my_rigid;
	private Collider my_collider;
	private GameObject my_camera;
	public GameObject some;
	private RaycastHit gg_ray;
	public GameObject my_trail;
	private int trail_rel;
	/// <summary>
	/// Runs from 100 down to 0; divided by 100 it sets the vertical scale of boss_scaler.
	/// </summary>
	public float hp=100;
	private int attack_number;
	private GameObject[] all_points;
	/// <summary>
	/// 1 chase, 2 melee, 3 leap and shoot, 4 ray rings from the centre.
	/// </summary>
	private int mode=1;

	private int mode3_rel;
	private GameObject my_point;
	/// <summary>
	/// Leap phase: 0 walking to the chosen point, 1 airborne on the first leap, 2 landed on the
	/// jump target.
	/// </summary>
	private int start_jump;
	/// <summary>
	/// Per-tick rise during the first leap; grave builds up by 0.003 each tick to pull the boss
	/// back down.
	/// </summary>
	private float up=0.1f;
	private float grave;
	private int jump_rel;
	private GameObject jump_target;
	private int shot_rel;
	public GameObject boss3_bullet;
	public GameObject bullet_pos;
	private float bullet_speed;
	private Vector3 start_jump_pos;
	private int one_coord;
	private int second_jump_rel;
	private Vector3 gg_coord;
	/// <summary>
	/// Ticks counted in modes 1 and 2 toward attack_times_need, after which a special mode (3 or 4)
	/// starts.
	/// </summary>
	private int attack_times;
	public GameObject ray;
	private int ray_rel;
	private GameObject centr_obj;
	private float mode4_rel;
	/// <summary>
	/// Alternates the specials: 0 picks mode 3 next, 1 picks mode 4.
	/// </summary>
	private int mode_rand;
	/// <summary>
	/// Second-leap phase: -1 inactive, 0 armed, 1 flying to the point nearest the player, 2 landed,
	/// 3 slamming onto gg_coord.
	/// </summary>
	private int second_jump=-1;
	/// <summary>
	/// The first special comes after 600 ticks; each later one comes after a random 500 to 1000
	/// ticks.
	/// </summary>
	private float attack_times_need = 600f;
	public GameObject first_eff;

	public GameObject room_controller;
	private room_controller_s room_controller_s;
	private int end_rel;
	public Texture2D white;
	private float white_alpha;
	public GameObject chapter;
	public Texture2D black;
	private float black_alpha;
	private GameObject boss_scaler;
	private int one_eff;
	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;
	private GameObject my_breath;
	public GameObject boss_first_eff;
	public GameObject boss_end_eff;
	/// <summary>
	/// Intro tick counter; it keeps rising after the intro, so fight logic runs only while it is
	/// above 650.
	/// </summary>
	public int first_rel;
	private int start_sound_jump;
	/// <summary>
	/// Cooldown that keeps melee hits at least 20 ticks apart.
	/// </summary>
	private int damage_rel;
	private int one_eff2;
	private Collider my_coll;
	private Renderer blood_rend;
	private Renderer blood_rend1;
	private Renderer blood_rend2;
	private float blood_alpha;
	private float target_alpha;
	public GameObject under_blood;
	private bool one_under_blood;
		
        
	void Start () {
		blood_rend = GameObject.Find ("Body_blood").GetComponent<Renderer>();
		blood_rend1 = GameObject.Find ("Body_blood1").GetComponent<Renderer>();
		blood_rend2 = GameObject.Find ("Body_blood2").GetComponent<Renderer>();
		sound_controller = GameObject.Find ("sound_controller");
		sound_controller_s = sound_controller.GetComponent <sound_controller_s>();
		room_controller_s = room_controller.GetComponent<room_controller_s>();
		boss_scaler = GameObject.Find ("boss_scaler");
		my_anim = mesh.GetComponent<Animator>();
		curr_anim="idle";
		
		gg = GameObject.Find("gg");
		gg_s = gg.GetComponent<gg_s>();


		pps = GetComponent<pps_obj_s>();
		
		y_coord = transform.position.y;

		my_rigid = GetComponent<Rigidbody>();
		my_coll = GetComponent <Collider>();
		// Turns off physics collisions between the boss collider and every object tagged
		// ignore_by_gg; each of those objects needs a Collider.
		GameObject[] ign_arr = GameObject.FindGameObjectsWithTag("ignore_by_gg");
		my_collider = GetComponent <Collider>();
		for (int i=0; i<ign_arr.Length; ++i) {
			Collider my_col = ign_arr[i].GetComponent <Collider>();
			Physics.IgnoreCollision(my_col, my_collider);
		}
		
		centr_obj = GameObject.Find ("centr_obj");
		
		my_camera = GameObject.Find("Main Camera");
	}
	void FixedUpdate () {
		// Each tick target_alpha moves 2% of the way toward the level of every threshold that hp
		// is below. At hp 40 both the 0.2 and the 0.5 lerps run, and the later one pulls it toward
		// 0.5. blood_alpha then closes half the gap to target_alpha each tick.
		if (hp<100f) {
			if (hp<95f) {
				target_alpha = Mathf.Lerp(target_alpha, 0.2f, 0.02f);
			}
			if (hp<50f) {
				target_alpha = Mathf.Lerp(target_alpha, 0.5f, 0.02f);
			}
			if (hp<20f) {
				target_alpha = Mathf.Lerp(target_alpha, 0.7f, 0.02f);
			}
		}
		blood_alpha = Mathf.Lerp(blood_alpha, target_alpha, 0.5f);
		blood_rend.material.SetColor("_Color", new Color(1f, 1f, 1f, blood_alpha));
		blood_rend1.material.SetColor("_Color", new Color(1f, 1f, 1f, blood_alpha));
		blood_rend2.material.SetColor("_Color", new Color(1f, 1f, 1f, blood_alpha));
		if (hp>0f) {
			if (damage_rel>0) {
				--damage_rel;
			}
			if (room_controller_s.start_fight==1) {
				if (hp<0f) {
					hp=0f;
				}
				boss_scaler.transform.localScale = new Vector3 (1f, hp/100f, 1f);
				// One-time fight start. The CW4_clear progress value is only ever raised, never
				// lowered.
				if (one_eff==0) {
					one_eff=1;
					if (PlayerPrefs.GetFloat("CW4_clear")<6) PlayerPrefs.SetFloat("CW4_clear", 6);
					my_breath = sound_controller_s.sound_play("sound_boss3_breath",transform.position);
					my_breath.transform.parent = transform;
					GameObject my_first_eff = (GameObject)Instantiate (boss_first_eff, transform.position, transform.rotation);
					my_first_eff.transform.parent = transform;
					GameObject.Find("boss_flask").SendMessage("start_fight");
				}
				++first_rel;
				// Intro timeline: sit at tick 10, a light quake until tick 400, a double roar and
				// "fire" at 400, a stronger quake until the end, and a rise of 0.01 per tick up to
				// height 1.88. At tick 649 it hands over to the chase in mode 1.
				if (first_rel<650) {
					if (first_rel==10) curr_anim="sit1";
					if (first_rel<400) {
						gg.SendMessage("camera_quake", 0.3f);
					}
					if (first_rel==400) {						
						sound_controller_s.sound_play("sound_boss3_roar",transform.position);
						sound_controller_s.sound_play("sound_boss3_roar",transform.position);
						curr_anim="fire";
					}
					if (first_rel>400 && first_rel<700) {
						gg.SendMessage("camera_quake", 0.5f);
					}
					if (transform.position.y<1.88f) transform.position += new Vector3 (0f,0.01f,0f);
					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(new Vector3(gg.transform.position.x, transform.position.y, gg.transform.position.z)-transform.position), 0.05f);
					if (first_rel==649) {
						curr_anim="walk";
						mode=1;
					}
				}
			}
			if (first_rel>650) {
			if (mode==1) {
				++attack_times;
				// When the special timer runs out, the next mode alternates 3, 4, 3, ... by way of
				// mode_rand, and a new random threshold is drawn.
				if (attack_times>attack_times_need) {
					attack_times_need = 500f+Random.value*500f;
					attack_times=0;
					if (mode!=3) {
						if (mode_rand==0) {
							mode3_rel=0;
							mode = 3;
							mode_rand = 1;
						} else {
							mode_rand = 0;
							mode = 4;
						}
					}
				} else {
					++rel;
					if (rel==100) mode = 2;
					// The boss walks toward the player until within 3 units and then switches to
					// melee.
					if (Vector3.Distance(transform.position, gg.transform.position)>3f) {
						curr_anim = "walk";
						pps.move_to_target (gg, 0.07f);
					} else {
						mode = 2;
					}
				}
			}
			if (mode==2) {
				++attack_times;
				if (attack_times>attack_times_need) {
					attack_times_need = 500f+Random.value*500f;
					attack_times=0;
					if (mode!=3) {
						if (mode_rand==0) {
							mode3_rel=0;
							mode = 3;
							mode_rand = 1;
						} else {
							mode_rand = 0;
							mode = 4;
						}
					}
				}
				curr_anim = "attack";
				// Lunge phase, active after an impact callback. It turns toward the yaw the boss
				// had at impact and slides forward at impact_rel units per second: 29 on the first
				// tick, falling to 0 on the thirtieth.
				if (impact_rel>0) {
					// Damage depends on difficulty (10, 13 or 18) and applies only within 1.7
					// units and when the 20-tick cooldown is over.
					if (damage_rel==0 && Vector3.Distance(transform.position, gg.transform.position)<1.7f) {
						damage_rel = 20;
						if (gg_s.diff_level==1f) gg.SendMessage("set_damage", 10);
						if (gg_s.diff_level==2f) gg.SendMessage("set_damage", 13);
						if (gg_s.diff_level==3f) gg.SendMessage("set_damage", 18);
					}
					if (impact_rel==15) {
						sound_controller_s.sound_play("sound_boss3_attack",transform.position);
					}
					// Undoes this tick's increment of the special timer, so lunge ticks do not
					// bring a special closer.
					--attack_times;
					--impact_rel;
					transform.rotation = Quaternion.Lerp (transform.rotation, target_rot, 0.3f);
					my_rigid.velocity = transform.forward * impact_rel;
					++trail_rel;
					// A trail copy spawns every second tick, and attack_number selects its
					// animation variant.
					if (trail_rel==2) {
						trail_rel=0;
						if (attack_number==1) {
							GameObject my_tr = (GameObject)Instantiate (my_trail, transform.position, transform.rotation);
							my_tr.SendMessage("set_anim1");
						}
						if (attack_number==2) {
							GameObject my_tr = (GameObject)Instantiate (my_trail, transform.position, transform.rotation);
							my_tr.SendMessage("set_anim2");
						}
						if (attack_number==3) {
							GameObject my_tr = (GameObject)Instantiate (my_trail, transform.position, transform.rotation);
							my_tr.SendMessage("set_anim3");
						}
					}
				} else {
					// Between lunges it checks line of sight. If the first thing hit toward the
					// player is not named "gg", the boss goes back to chasing with rel reset.
					gg_ray = my_ray(transform.position, gg.transform.position-transform.position, 100f);
					if (gg_ray.collider.name!="gg") {
						rel=0;
						mode=1;
					}
					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(new Vector3(gg.transform.position.x, transform.position.y, gg.transform.position.z)-transform.position), 0.1f);
				}
			}
			if (mode==3) {
				++mode3_rel;
				// On the first tick of the mode it picks the boss3_point closest to the boss and
				// the target object named with the same number.
				if (mode3_rel==1) {
					all_points = GameObject.FindGameObjectsWithTag("boss3_point");
					float min = 100000;
					for (i=0; i<all_points.Length; ++i) {
						if (Vector3.Distance(transform.position, all_points[i].transform.position)<min) {
							my_point = all_points[i];
							if (my_point.name=="boss3_point1") jump_target = GameObject.Find("target1");
							if (my_point.name=="boss3_point2") jump_target = GameObject.Find("target2");
							if (my_point.name=="boss3_point3") jump_target = GameObject.Find("target3");
							if (my_point.name=="boss3_point4") jump_target = GameObject.Find("target4");
							min = Vector3.Distance(transform.position, all_points[i].transform.position);
						}
					}
				}
				if (mode3_rel==2) {
					pps.force_intervals();
				}
				if (start_jump==0) {
					// The boss walks until within 4.5 units of the point. It then becomes
					// kinematic, so its scripted movement is not fought by physics, and starts the
					// jump animation.
					if (Vector3.Distance(transform.position, my_point.transform.position)>4.5f) {
						curr_anim = "walk";
						pps.move_to_target (my_point, 0.07f);
					} else {
						my_rigid.isKinematic = true;
						start_jump = 1;
						curr_anim = "jump";
					}
				}
				if (start_jump==1) {
					transform.rotation = Quaternion.Lerp(transform.rotation, my_point.transform.rotation, 0.1f);
					// Keeps only yaw and roll, so the boss never pitches while airborne.
					transform.rotation = Quaternion.Euler (0f, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
					// jump_rel stays 0 until now_jump sets it to 1, so the boss holds the jump
					// pose on the ground until then. In flight, height changes by up minus grave
					// (0.1 - 0.003·n after n ticks) while the position closes 11% of the gap to
					// the target; landing happens within 0.3 units.
					if (jump_rel>0) {
						grave += 0.003f;
						transform.position -= new Vector3 (0f, grave, 0f);
						transform.position += new Vector3 (0f, up, 0f);
						transform.position = Vector3.Lerp (transform.position, jump_target.transform.position, 0.11f);
						if (Vector3.Distance(transform.position, jump_target.transform.position)<0.3f) {
							start_jump=2;
						}
					}	
				}
				if (start_jump==2) {
					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(new Vector3(gg.transform.position.x, transform.position.y, gg.transform.position.z)-transform.position), 0.1f);
					// Counts ticks after landing. Idle at 10, "fire" at 40, shots between 101 and
					// 699, idle at 700, and at 710 the second leap is armed.
					++jump_rel;
					if (jump_rel==10) {
						curr_anim = "idle";
					}
					if (jump_rel==40) {
						curr_anim = "fire";
					}
					if (jump_rel>100 && jump_rel<700) {
						++shot_rel;
						// One bullet every 21 ticks, each slightly faster (+0.015) than the one
						// before, so about 28 shots per perch.
						if (shot_rel>20) {
							shot_rel=0;
							bullet_speed+=0.015f;
							sound_controller_s.sound_play("sound_boss1_shot",transform.position);
							GameObject bc = (GameObject)Instantiate (boss3_bullet, bullet_pos.transform.position, transform.rotation);
							bc.SendMessage("set_speed",bullet_speed);
							// The two rotations give a random pitch between -40 and +40 degrees
							// about the local x axis.
							bc.transform.Rotate(-40f, 0f, 0f);
							bc.transform.Rotate(Random.value*80f, 0f, 0f);
						}
					}
					if (jump_rel==700) {
						curr_anim = "idle";
					}
					if (jump_rel==710) {
						curr_anim = "jump";
						second_jump = 0;						
					}
					if (jump_rel>710) {
						// After now_jump sets 1, the boss looks up once for the point closest to
						// the player, not to itself. It then flies there at 6% of the remaining
						// distance per tick.
						if (second_jump==1) {
							if (one_coord==0) {
								one_coord = 1;
								all_points = GameObject.FindGameObjectsWithTag("boss3_point");
								float min = 100000;
								for (i=0; i<all_points.Length; ++i) {
									if (Vector3.Distance(gg.transform.position, all_points[i].transform.position)<min) {
										my_point = all_points[i];
										if (my_point.name=="boss3_point1") jump_target = GameObject.Find("target1");
										if (my_point.name=="boss3_point2") jump_target = GameObject.Find("target2");
										if (my_point.name=="boss3_point3") jump_target = GameObject.Find("target3");
										if (my_point.name=="boss3_point4") jump_target = GameObject.Find("target4");
										min = Vector3.Distance(gg.transform.position, all_points[i].transform.position);
									}
								}
							}		
							transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(new Vector3(jump_target.transform.position.x, transform.position.y, jump_target.transform.position.z)-transform.position), 0.2f);
							transform.position = Vector3.Lerp (transform.position, jump_target.transform.position, 0.06f);
							if (Vector3.Distance(transform.position, jump_target.transform.position)<0.3f) {
								second_jump=2;
							}

						} if (second_jump==2) {
							++second_jump_rel;
							// It waits on the point until the next now_jump call records the
							// player's position and moves on to the slam.
							if (second_jump_rel<10) curr_anim = "idle";
							if (second_jump_rel==20) curr_anim = "jump";
						} if (second_jump==3) {
							// The slam glides toward the player's recorded position. On arrival it
							// deals difficulty damage (10, 20 or 30) if the player is within 2
							// units, then clears all leap state and starts melee.
							transform.position = Vector3.Lerp (transform.position, gg_coord, 0.06f);
							if (Vector3.Distance(transform.position, gg_coord)<0.1f) {
								if (Vector3.Distance(transform.position, gg.transform.position)<2f) {
									if (gg_s.diff_level==1f) gg.SendMessage("set_damage", 10);
									if (gg_s.diff_level==2f) gg.SendMessage("set_damage", 20);
									if (gg_s.diff_level==3f) gg.SendMessage("set_damage", 30);
								}
								gg.SendMessage("camera_quake", 1f);
								second_jump=-1;
								shot_rel=0;
								jump_rel=0;
								second_jump_rel=0;
								one_coord=0;
								start_jump=0;
								mode3_rel=0;
								bullet_speed=0f;
								grave=0f;
								impact_rel=0;
								my_rigid.isKinematic =false; 
								rel=0;
								mode = 2;
							}
						}
					}
				}
			}
			if (mode==4) {
				// The boss walks to centr_obj and faces the player once within 2.3 units.
				if (Vector3.Distance(transform.position, centr_obj.transform.position)>2.3f) {
					curr_anim = "walk";
					pps.move_to_target (centr_obj, 0.07f);
				} else {
					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(new Vector3(gg.transform.position.x, transform.position.y, gg.transform.position.z)-transform.position), 0.05f);
					curr_anim = "ray";
					++mode4_rel;
					gg.SendMessage("camera_quake", 0.3f);
					if (mode4_rel==1f) sound_controller_s.sound_play("sound_boss3_roar",transform.position);
					// After 30 ticks, a ring of 24 shots 15 degrees apart with a random offset
					// fires every 130 ticks: at mode4_rel 160, 290, 420, 550 and 680. Shot speed
					// is mode4_rel/3000, so the first ring moves at about 0.053 and later rings
					// move faster. At 800 the mode ends in melee.
					if (mode4_rel>30f) {
						++ray_rel;
						if (ray_rel==130) {
							ray_rel = 0;
							float delta = Random.value*360f;
							sound_controller_s.sound_play("sound_cocoon_shot",transform.position);
							for (i=0; i<24; ++i) {
								GameObject my_shot = (GameObject)Instantiate (ray, transform.position, Quaternion.Euler (0f, 0f, 0f));
								my_shot.SendMessage("set_angle", i*15+delta);
								my_shot.SendMessage("set_speed", mode4_rel/3000f);
								if (i==0) {
									my_shot.SendMessage("is_first");
								}
								GameObject ray_sound = sound_controller_s.sound_play("sound_boss3_ray",transform.position);
								// Each shot carries its own ray sound as a child, so the sound
								// moves with it.
								ray_sound.transform.parent = my_shot.transform;
							}
							sound_controller_s.sound_play("sound_boss3_roar",transform.position);
						}
						if (mode4_rel==800f) {
							mode4_rel=0f;
							ray_rel=0;
							mode = 2;
						}
					}
				}
			}
			}
			// now_jump sets this to 1, so the quake and sound play 19 ticks after the jump call.
			if (start_sound_jump>0) {
				++start_sound_jump;
				if (start_sound_jump==20) {
					start_sound_jump=0;
					sound_controller_s.sound_play("sound_titan_quake",transform.position);
					gg.SendMessage("camera_quake", 0.9f);
				}
			}
		} else {
			gg.SendMessage("set_invis");
			
			// Death timeline in ticks: the white overlay rises by 0.005 per tick for 200 ticks and
			// then fades. Music changes at 100, progress and the chapter object come at 700, and
			// the black fade starts after 800. Once black_alpha passes 1.3, about 434 ticks later,
			// the chapter select scene loads.
			++end_rel;
			if (end_rel<200) {
				if (white_alpha<1f) white_alpha+=0.005f;
				gg_s.camera_quake(1f);
			} else {
				if (white_alpha>0f) white_alpha-=0.005f;
			}
			// The ground blood spawns once, while the screen is nearly all white, at a fixed
			// offset under the body.
			if (white_alpha>0.95f && !one_under_blood) {
				one_under_blood=true;
				GameObject my_under_blood = (GameObject)Instantiate (under_blood, transform.position, under_blood.transform.rotation);
				my_under_blood.transform.parent = transform;
				my_under_blood.transform.localPosition = new Vector3 (0.051f, -1.86f, -3.092f);
			}
			if (end_rel==700) {
				if (PlayerPrefs.GetFloat("CW4_clear")<7) PlayerPrefs.SetFloat("CW4_clear", 7);
				Instantiate (chapter, transform.position, transform.rotation);
				// The achievement needs the hardest difficulty and more than 50 player hp at tick
				// 700.
				if (gg_s.diff_level==3f && gg_s.hp>50f) GameObject.Find("ach_controller").SendMessage ("unlock", "rexoul");
				sound_controller_s.sound_play("sound_start_fight",transform.position);
			}
			if (end_rel>800) {
				black_alpha += 0.003f;
			}
			if (black_alpha>1.3f) {
				Application.LoadLevel("chapter_select");
			}
			// Runs on the first death tick only. The collider is disabled, and after the tilt the
			// pitch is cleared and the height is pinned to 1.9.
			if (one_eff2==0) {
				my_coll.enabled = false;
				transform.position -= new Vector3 (0f, 0.05f, 0f);
				transform.Rotate(5f, 0f, -3f);
				one_eff2=1;
				Instantiate (boss_end_eff, transform.position, transform.rotation);
				Destroy (my_breath);
				sound_controller_s.sound_play("sound_boss1_end",transform.position);
				transform.rotation = Quaternion.Euler (0f, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
				transform.position = new Vector3 (transform.position.x, 1.9f, transform.position.z);
			}
			if (end_rel==100) {
				GameObject.Find("music_controller").SendMessage("play_ambient");
				GameObject.Find("music_controller").SendMessage("play_finish_mus");
			}
			curr_anim="end";
		}
		// The cross-fade starts only when the chosen state changes, not on every tick.
		if (curr_anim!=pre_anim) {
			my_anim.CrossFadeInFixedTime (curr_anim, 0.75f);
			pre_anim = curr_anim;
		}
	}
	void shock_now () {
		
	}
	/// <summary>
	/// Handshake for the leaps: it releases the first leap (jump_rel 0 to 1), launches the second
	/// (second_jump 0 to 1) and starts the slam (2 to 3). It also starts the delayed landing quake.
	/// </summary>
	void now_jump () {
		gg.SendMessage ("camera_quake", 0.5f);
		sound_controller_s.sound_play("sound_boss1_jump",transform.position);
		start_sound_jump = 1;
		if (jump_rel==0) jump_rel=1;
		if (second_jump==0) second_jump=1;
		if (second_jump==2) {
			// The slam aims at where the player was at this call, at ground height 1.88, not at
			// where the player is later.
			gg_coord = gg.transform.position;
			gg_coord.y = 1.88f;
			second_jump=3;
		}
		
	}
	/// <summary>
	/// The blood flash depends on hp before the hit, and the later checks override the earlier
	/// ones: above 95 gives 0.1, above 90 gives 0.3, above 80 gives 0.6, above 70 gives 1. Damage
	/// is divided by 18, 21 or 23 by difficulty, so 46 damage on difficulty 2 removes about 2.19
	/// hp. Outside modes 1 and 2 a killing blow leaves 1 hp, so the boss can only die while chasing
	/// or in melee.
	/// </summary>
	public void set_damage(float value) {
		if (hp>70) target_alpha=1f;
		if (hp>80) target_alpha=0.6f;
		if (hp>90) target_alpha=0.3f;
		if (hp>95) target_alpha=0.1f;
		int keep_alive=1;
		if (mode==1 || mode==2) keep_alive=0;
		if (gg_s.diff_level==1) {
			hp -= value/18f;
		}
		if (gg_s.diff_level==2f) {
			hp -= value/21f;
		}
		if (gg_s.diff_level==3) {
			hp -= value/23f;
		}
		if (hp<=0 && keep_alive==1) {
			hp=1f;
		}
	}
        
	/// <summary>
	/// Starts a 30-tick lunge. It stores the trail variant and the yaw toward the player at this
	/// moment, which the lunge turns to.
	/// </summary>
	void impact1 () {
		gg_s.camera_quake(0.3f);
		attack_number = 1;
		sound_controller_s.sound_play("sound_impact",transform.position);
		impact_rel = 30;
		target_pos = gg.transform.position;
		target_pos.y = y_coord;
		target_rot = Quaternion.LookRotation(new Vector3(gg.transform.position.x, transform.position.y, gg.transform.position.z)-transform.position);
	}
	/// <summary>
	/// Same as impact1 with trail variant 2.
	/// </summary>
	void impact2 () {
		gg_s.camera_quake(0.3f);
		attack_number = 2;
		sound_controller_s.sound_play("sound_impact",transform.position);
		impact_rel = 30;
		target_pos = gg.transform.position;
		target_pos.y = y_coord;
		target_rot = Quaternion.LookRotation(new Vector3(gg.transform.position.x, transform.position.y, gg.transform.position.z)-transform.position);
	}
	/// <summary>
	/// Same as impact1 with trail variant 3.
	/// </summary>
	void impact3 () {
		gg_s.camera_quake(0.3f);
		attack_number = 3;
		sound_controller_s.sound_play("sound_impact",transform.position);
		impact_rel = 30;		
		target_pos = gg.transform.position;
		target_pos.y = y_coord;
		target_rot = Quaternion.LookRotation(new Vector3(gg.transform.position.x, transform.position.y, gg.transform.position.z)-transform.position);
	}
	/// <summary>
	/// Ignored during modes 3 and 4 so that a late strike event cannot pull the boss out of its
	/// leap or its ray attack.
	/// </summary>
	void attack_end () {
		if (mode!=3 && mode!=4) {
			mode = 1;		
			rel = 0;
		}
	}
	void event_step() {
		sound_controller_s.sound_play("sound_boss4_step",transform.position);
		gg_s.camera_quake(0.4f);
	}
	/// <summary>
	/// Casts from start_pos along dir, normalized, up to dist. It returns the first hit, or a
	/// default RaycastHit when nothing is hit. The mask -5 has every bit set except bit 2, so only
	/// layer 2 is skipped.
	/// </summary>
	private RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist) {
		Debug.DrawRay (start_pos, (start_pos+dir-start_pos).normalized*dist, Color.white);
		Debug.DrawRay (start_pos, (start_pos+dir-start_pos).normalized*0.1f, Color.blue);
		RaycastHit hit;
		Physics.Raycast (start_pos, (start_pos+dir-start_pos).normalized, out hit, dist, -5);
		return hit;
	}
	/// <summary>
	/// Full-screen fades for death. GUI.depth -10000 puts them above GUI drawn at higher depths,
	/// and black draws after white so it covers it.
	/// </summary>
	void OnGUI() {
		if (white_alpha!=0f) {
			GUI.depth = -10000;
			GUI.color = new Color (1f, 1f, 1f, white_alpha);
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), white);			
		}
		if (black_alpha!=0f) {
			GUI.depth = -10000;
			GUI.color = new Color (1f, 1f, 1f, black_alpha);
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), black);			
		}
	}
}
