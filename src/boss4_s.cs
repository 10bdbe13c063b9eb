/*
 * Runs a boss fight as a step-counted state machine in FixedUpdate. While to_sit is 1, the boss
 * walks to the throne and sits; once the room's fight starts, it summons dogs and stands after the
 * second wave. Standing, it chases and strikes the player, casts a ball in mode 1, then goes back
 * to sit. set_damage lowers hp only while the boss stands, and sets boss_end at zero, which
 * switches FixedUpdate to a timed death sequence of screen fades ending in a scene load.
 */
using UnityEngine;

public class boss4_s : MonoBehaviour {
	string curr_anim;
	string pre_anim;
	private int allow_move = 1;
	public GameObject mesh;
	private Animator my_anim;
	public GameObject head;
	private gg_s gg_s;
	public GameObject armor_part;
	public int to_sit;
	private GameObject  throne;
	public GameObject sword;
	public GameObject dog;
	public GameObject create_eff;
	private int sit_time;
	public GameObject arm;
	private float up_value;
	private bool rise_hand;
	private GameObject dog_point1;
	private GameObject  dog_point2;
	private GameObject dog_point3;
	public GameObject bullet;
	private int mode;
	private int mode_rel;
	private int mode1_rel;
	public GameObject ball;
	private int dogs_times;
	public float hp;
	public GameObject room_controller;
	private room_controller_s room_controller_s;

	//end
	private int end_rel;
	public Texture2D white;
	private float white_alpha;
	public GameObject chapter;
	public Texture2D black;
	private float black_alpha;
	private GameObject boss_scaler;
	private int boss_end;
	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;
	private int one_eff2;
	private Collider my_coll;
	public GameObject boss_end_eff;
	private GameObject my_breath;
	public GameObject sword2;
	private int laught_rel;
	private Renderer  blood_rend;
	private Renderer blood_rend1;
	private Renderer blood_rend2;
	private float blood_alpha;
	private float target_alpha;
	public GameObject under_blood;
	private bool one_under_blood;
	
	void  Start (){
		blood_rend = GameObject.Find("Body_blood").GetComponent<Renderer>();
		blood_rend1 = GameObject.Find("Body_blood1").GetComponent<Renderer>();
		blood_rend2 = GameObject.Find("Body_blood2").GetComponent<Renderer>();
		room_controller_s = room_controller.GetComponent<room_controller_s>();
		sound_controller = GameObject.Find("sound_controller");
		sound_controller_s = sound_controller.GetComponent<sound_controller_s>();
		gg_s = GameObject.Find("gg").GetComponent<gg_s>();
		throne = GameObject.Find("throne_point");
		my_anim = mesh.GetComponent<Animator>();
		dog_point1 = GameObject.Find("dog_point1");
		dog_point2 = GameObject.Find("dog_point2");
		dog_point3 = GameObject.Find("dog_point3");
		boss_scaler = GameObject.Find("boss_scaler");
		my_coll = GetComponent<Collider>();
		my_breath = sound_controller_s.sound_play("sound_boss4_breath",transform.position);
		my_breath.transform.parent = transform;
		to_sit = 1;
	}
	
	void  FixedUpdate (){
		// While hurt, target_alpha drifts 2% per step toward a floor that rises as hp falls (0.2,
		// 0.5, 0.9), so the flash set in set_damage fades back to that floor; blood_alpha closes
		// half the gap to target_alpha each step.
		if(hp<100){
			if(hp<95){
				target_alpha = Mathf.Lerp(target_alpha,0.2f,0.02f);
			}
			if(hp<50){
				target_alpha = Mathf.Lerp(target_alpha,0.5f,0.02f);
			}
			if(hp<20){
				target_alpha = Mathf.Lerp(target_alpha,0.9f,0.02f);
			}
		}
		blood_alpha = Mathf.Lerp(blood_alpha,target_alpha,0.5f);
		blood_rend.material.SetColor("_Color",new Color(1,1,1,blood_alpha));
		blood_rend1.material.SetColor("_Color",new Color(1,1,1,blood_alpha));
		blood_rend2.material.SetColor("_Color",new Color(1,1,1,blood_alpha));
		
		if(hp<0){
			hp = 0;
			target_alpha = 1;
		}
		
		// The scaler works as a health bar: hp 40 gives a y scale of 0.4.
		boss_scaler.transform.localScale = new Vector3(1,hp/100,1);
		if(room_controller_s.start_fight == 1&&hp>0){
			laught_rel++;
			if(laught_rel == 600){
				laught_rel = 0;
				sound_controller_s.sound_play("sound_boss4_laught",transform.position);
			}
		}
		if(boss_end == 0){
			if(to_sit == 1){
				// Within 1 unit of the throne the boss eases into a fixed seat pose; farther away
				// it walks there.
				if(Vector3.Distance(transform.position,throne.transform.position)<1){
					curr_anim = "sit";
					transform.position = Vector3.Lerp(transform.position,new Vector3(31.986f,1.688f,132.554f),0.1f);
					transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(0,79.47601f,0),0.1f);
					// sit_time advances only after the fight starts; at step 2 it notifies
					// boss_flask and raises the saved CW4_clear to at least 8, never lowering it.
					if(room_controller_s.start_fight == 1){
						sit_time++;
						if(sit_time == 2){
							GameObject.Find("boss_flask").SendMessage("start_fight");
							if(PlayerPrefs.GetFloat("CW4_clear")<8){
								PlayerPrefs.SetFloat("CW4_clear",8);
							}
						}
					}
					
					if(sit_time == 20){
						sound_controller_s.sound_play("comon_my_son",transform.position);
					}
					
					
					// At step 200 one dog spawns at each of the three dog points, with effects and
					// a camera shake; the arm is raised from step 201 through 300.
					if(sit_time == 200){
						sound_controller_s.sound_play("sound_monster_create",transform.position);
						sound_controller_s.sound_play("rise_my_dogs",transform.position);
						Instantiate(dog,dog_point1.transform.position,dog.transform.rotation);
						Instantiate(create_eff,dog_point1.transform.position,dog.transform.rotation);
						Instantiate(dog,dog_point2.transform.position,dog.transform.rotation);
						Instantiate(create_eff,dog_point2.transform.position,dog.transform.rotation);
						Instantiate(dog,dog_point3.transform.position,dog.transform.rotation);
						Instantiate(create_eff,dog_point3.transform.position,dog.transform.rotation);
						gg_s.camera_quake(1);
					}
					if(sit_time>200){
						rise_hand = true;
						}
					if(sit_time>300){
						rise_hand = false;
						}
					// After step 250, once exactly two enemy-tagged objects remain, the first pass
					// rewinds sit_time to 100 so a second wave spawns at 200; the second pass ends
					// the throne phase. The rewind makes the test false until step 251 again, so
					// dogs_times rises once per wave.
					if(sit_time>250&&GameObject.FindGameObjectsWithTag("enemy").Length == 2){
						dogs_times++;
						if(dogs_times == 1){
							sit_time = 100;
						}
						if(dogs_times == 2){
							to_sit = 0;
							sit_time = 0;
							allow_move = 1;
							dogs_times = 0;
						}
					}
				}else{
					// Only height and yaw follow the throne, so the boss stays upright while
					// stepping 0.05 forward each step.
					transform.position = new Vector3(transform.position.x,Mathf.Lerp(transform.position.y,1.42f,0.3f),transform.position.z);
					curr_anim = "walk";
					transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(throne.transform.position-transform.position),0.1f);
					transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y,0);
					
					transform.Translate(Vector3.forward*0.05f);
				}
			}else{
				transform.position = new Vector3(transform.position.x,Mathf.Lerp(transform.position.y,1.42f,0.3f),transform.position.z);
				transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y,0);
					transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(gg_s.transform.position-transform.position),0.1f);
				if(mode == 0){
					// Beyond 3 units the boss walks if allow_move permits; closer, it attacks and
					// blocks walking until attack_end restores it. The attack sound plays only
					// when the attack animation begins.
					if(Vector3.Distance(transform.position,gg_s.transform.position)>3){
						if(allow_move == 1){
							if(curr_anim == "sit"){
								sound_controller_s.sound_play("destroy_again",transform.position);
							}
							curr_anim = "walk";
							transform.Translate(Vector3.forward*0.05f);
						
						}
					}else{
							if(curr_anim != "attack"){
								sound_controller_s.sound_play("sound_boss4_attack",transform.position);
							}
							curr_anim = "attack";
							allow_move = 0;
					}
					// mode_rel counts only in mode 0: at 400 mode 1 takes over and the count
					// pauses, then resumes from 401 to 900, where the boss heads back to the
					// throne and both counters reset.
					mode_rel++;
					if(mode_rel == 400){
						mode = 1;
					}
					if(mode_rel == 900){
						to_sit = 1;
						mode_rel = 0;
						mode1_rel = 0;
					}
				}
			}
			// Mode 1 runs 900 steps: the fire attack until 450, then cast, with a shake from 451
			// to 549, and at 550 one ball with its sound attached plus a create_restore message.
			if(mode == 1){
				mode1_rel++;
				if(mode1_rel == 100){
					sound_controller_s.sound_play("feel_my_power",transform.position);
				}
				if(mode1_rel<450){
					curr_anim = "attack_fire";
				}else{
					curr_anim = "cast";
				}
				if(mode1_rel>450&&mode1_rel<550){
					gg_s.camera_quake(0.3f);
				}
				if(mode1_rel == 550){
					GameObject boss4_ball = Instantiate(ball,transform.position+new Vector3(0,0.3f,0),transform.rotation) as GameObject;
					GameObject ball_sound = sound_controller_s.sound_play("sound_boss4_ball2",transform.position);
					ball_sound.transform.parent = boss4_ball.transform;
					GameObject.Find("room_controller").SendMessage("create_restore");
				}
				if(mode1_rel == 900){
					mode = 0;
					allow_move = 1;
				}
			}
		}else{
			// White rises 0.005 per step for the first 200 steps, reaching 1 while the camera
			// shakes, then fades out at the same rate.
			end_rel++;
			gg_s.SendMessage("set_invis");
			if(end_rel<200){
				if(white_alpha<1){
					white_alpha+=0.005f;
				}
				gg_s.camera_quake(1);
			}else{
				if(white_alpha>0){
					white_alpha-=0.005f;
				}
			}
			if(white_alpha>0.95f&&one_under_blood == false){
				one_under_blood = true;
				
				GameObject my_under_blood = Instantiate(under_blood,transform.position,under_blood.transform.rotation) as GameObject;
				my_under_blood.transform.parent = transform;
				my_under_blood.transform.localPosition = new Vector3(0.306f,-1.158f,-1.297f);
			}
			if(end_rel == 700){
				Instantiate(chapter,transform.position,transform.rotation);
				sound_controller_s.sound_play("sound_start_fight",transform.position);
			}
			// Black rises 0.003 per step after step 800 and passes 1.3 after about 434 steps, near
			// end_rel 1234, when the chapter select scene loads.
			if(end_rel > 800){
				black_alpha+=0.003f;
			}
			if(black_alpha>1.3f){
				Application.LoadLevel("chapter_select");
			}
			// one_eff2 limits this to the first death step: collider off, a drop and tilt, the end
			// effect, and the breath loop removed.
			if(one_eff2 == 0){
				my_coll.enabled = false;
				transform.position -= new Vector3(0,0.05f,0);
				transform.Rotate(5,0,-3);
				one_eff2 = 1;
				Instantiate(boss_end_eff,transform.position,transform.rotation);
				Destroy(my_breath);
				sound_controller_s.sound_play("sound_boss1_end",transform.position);
			}
			if(end_rel == 100){
				GameObject.Find("music_controller").SendMessage("play_ambient");
				GameObject.Find("music_controller").SendMessage("play_finish_mus");
			}
			curr_anim = "end";
		}
		
		// Crossfading only on a change keeps the animator from restarting the same state every
		// step.
		if(curr_anim != pre_anim){
			my_anim.CrossFadeInFixedTime(curr_anim,0.75f);
			pre_anim = curr_anim;
		}
	
		
	}
	/// <summary>
	/// Runs after animation, so these rotations override the animated pose.
	/// </summary>
	void LateUpdate(){
	if(curr_anim == "sit"){
		head.transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(gg_s.transform.position-head.transform.position),0.8f);
		head.transform.rotation = Quaternion.Euler(head.transform.rotation.eulerAngles.x-20,head.transform.rotation.eulerAngles.y-90,head.transform.rotation.eulerAngles.z+230f);
		armor_part.transform.localRotation = Quaternion.Lerp(armor_part.transform.localRotation,Quaternion.Euler(75f,73f,-30f),1.5f);
		}
	if(rise_hand == true){
		// up_value eases toward 3 but serves as a Lerp weight, which is clamped to 1, so the arm
		// holds the raised pose once it passes 1; when the arm is lowered, the weight shrinks by
		// 0.03 per frame down to 0.
		up_value = Mathf.Lerp(up_value,3,0.03f);
		
		arm.transform.localPosition = Vector3.Lerp(arm.transform.localPosition,new Vector3(-0.3f,-0.075f,-0.202f),up_value);
		arm.transform.localRotation = Quaternion.Lerp(arm.transform.localRotation,Quaternion.Euler(139.758f,-196.414f,-78.15601f),up_value);
		}else{
			if(up_value>0){
				up_value-=0.03f;
				arm.transform.localPosition = Vector3.Lerp(arm.transform.localPosition,new Vector3(-0.3f,-0.075f,-0.202f),up_value);
				arm.transform.localRotation = Quaternion.Lerp(arm.transform.localRotation,Quaternion.Euler(139.758f,-196.414f,-78.15601f),up_value);
				}
			}
	if(boss_end == 1){
		sword2.transform.localPosition = new Vector3(1.207f,2.353f,-0.698f);
		sword2.transform.localRotation = Quaternion.Euler(-9.662001f,36.197f,76.26701f);
	}
}
	/// <summary>
	/// Has no caller in this class and is reached by name; it hits only within 5 units, and each of
	/// levels 1 to 3 sends 10.
	/// </summary>
	void  attack_now (){
		if(Vector3.Distance(transform.position,gg_s.transform.position)<5){
			if(gg_s.diff_level == 1){
				gg_s.SendMessage("set_damage",10);
			}
			if(gg_s.diff_level == 2){
				gg_s.SendMessage("set_damage",10);
			}
			if(gg_s.diff_level == 3){
				gg_s.SendMessage("set_damage",10);
			}
		}
	}
	
	void  attack_end (){
		allow_move = 1;
	}
	void  shot_now (){
		gg_s.camera_quake(1);
		GameObject bullet1 = Instantiate(bullet,transform.position+new Vector3(0,0.3f,0),transform.rotation) as GameObject;
		GameObject shot_sound = sound_controller_s.sound_play("sound_boss4_shot",transform.position);
		shot_sound.transform.parent = bullet1.transform;
	}
	
	void  shock_now (){
	}
	
	void  event_step (){
		sound_controller_s.sound_play("sound_boss4_step",transform.position);
		gg_s.camera_quake(0.4f);
	}
	
	/// <summary>
	/// Full-screen fades are drawn at depth -10000, in front of other GUI; each one is skipped
	/// while its alpha is 0.
	/// </summary>
	void  OnGUI (){
		if(white_alpha!=0){
			GUI.depth = -10000;
			GUI.color = new Color(1,1,1,white_alpha);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),white);	
		}
		if(black_alpha!=0){
			GUI.depth = -10000;
			GUI.color = new Color(1,1,1,black_alpha);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),black);	
		}
	}
	/// <summary>
	/// The checks rise in order, so the last true one wins: hp 92 gives 0.3, and hp 75 gives 1.
	/// </summary>
	void  set_damage ( float value  ){
		if(hp>70){
			target_alpha = 1;
		}
		if(hp>80){
			target_alpha = 0.6f;
		}
		if(hp>90){
			target_alpha = 0.3f;
		}
		if(hp>95){
			target_alpha = 0.1f;
		}
		// A hit of 10 on level 2 removes about 0.43 hp.
		if(to_sit == 0){
			if(gg_s.diff_level == 1){
				hp-=value/20;
			}
			if(gg_s.diff_level == 2){
				hp-=value/23;
			}
			if(gg_s.diff_level == 3){
				hp-=value/26;
			}
			// Each Find returns one remaining ball clone, so these checks remove up to three.
			if(hp<=0){
				boss_end = 1;
				if(GameObject.Find("boss4_ball(Clone)") != null){
					Destroy(GameObject.Find("boss4_ball(Clone)"));
				}
				if(GameObject.Find("boss4_ball(Clone)") != null){
					Destroy(GameObject.Find("boss4_ball(Clone)"));
				}
				if(GameObject.Find("boss4_ball(Clone)") != null){
					Destroy(GameObject.Find("boss4_ball(Clone)"));
				}
			}
		}
		}
	}
