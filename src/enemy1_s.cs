/*
 * Drives a melee enemy that runs at the player and strikes when close. FixedUpdate either holds it
 * idle during a shock countdown, or applies gravity, ramps its speed and picks run, attack or a
 * 20-step hit reaction. Swing timing comes from attack_start, attack_event and set_attack_end, the
 * names enemy1_animator_s sends; set_damage handles knockback and death, which spawns a corpse,
 * blood and possibly coins.
 */
using UnityEngine;

public class enemy1_s : MonoBehaviour {

	string curr_anim;
	string pre_anim;
	public GameObject mesh;
	
	private Animator my_anim;

	public float hp = 10;
	
	private int back_to_run;
	
	private GameObject my_camera;
	
	public GameObject enemy1_end;
	private int one_destroy;
	
	public GameObject blood_exp;
	
	private pps_obj_s pps;
	public float max_speed = 0.05f;
	private gg_s gg_s;
	private float curr_speed;
	
	private Rigidbody  my_rigid;
	private int attack_end;
	
	private int allow_run;
	
	
	private float grave_power;
	
	private RaycastHit grave_ray;
	private Vector3 move_dir;
	
	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;
	
	private GameObject my_breath;
	
	private int sound_rel;
	
	public GameObject coin;
	public float coin_percent = 50;
	public int coin_need;
	void  Start (){
		sound_controller = GameObject.Find("sound_controller");
		sound_controller_s = sound_controller.GetComponent<sound_controller_s>();
	curr_anim = "idle";
	my_anim = mesh.GetComponent<Animator>();
	my_camera = GameObject.Find("camera_obj");
	
	pps = GetComponent<pps_obj_s>();
	gg_s = GameObject.Find("gg").GetComponent<gg_s>();
	my_rigid = GetComponent<Rigidbody>();
	allow_run = 1;
	my_breath = sound_controller_s.sound_play("sound_breath",transform.position);
	my_breath.transform.parent = transform;
	// Difficulty shifts starting hp by a quarter: 10 becomes 7.5 on level 1 and 12.5 on level 3.
	if(gg_s.diff_level == 1){
		hp-= hp*0.25f;
	}
	if(gg_s.diff_level == 3){
		hp+= hp*0.25f;
	}
	}
	
	void  FixedUpdate (){


		// While shock_time is positive the enemy stays idle and the count drops by one per step.
		if(shock_time<=0){
			if(sound_rel>0){
				sound_rel-= 1;
			}
			// A 0.2 ray below the feet tests for ground. In the air the fall speed grows 0.1 per
			// step to a cap of 10, tripled in the velocity; on the ground the velocity is zeroed,
			// so horizontal travel comes only from move_to_target.
			grave_ray = my_ray(transform.position-new Vector3(0,0.65f,0),new Vector3(0,-1,0),0.2f);
			move_dir = Vector3.zero;
			if(grave_ray.collider == null){
				grave_power+= 0.1f;
				if(grave_power>10){
					grave_power = 10;
				}
				move_dir += transform.up*-grave_power;
			}else{
				grave_power = 0;
			}
			my_rigid.velocity = move_dir*3;
		// Speed ramps 0.001 per step up to max_speed, which takes 50 steps at the default 0.05;
		// set_damage resets it to 0.
		if(curr_speed<max_speed){
		curr_speed+=0.001f;
		
		}
		if(attack_end == 1){
			attack_end = 0;
			allow_run = 1;
		}
		if(Vector3.Distance(transform.position,gg_s.transform.position)>1.3f){
			if(allow_run == 1&&curr_anim != "get_hit"){
			curr_anim = "run";
			pps.move_to_target(gg_s.gameObject,curr_speed);
			}
		}else{
			if(curr_anim != "get_hit"){
			allow_run = 0;
			curr_anim = "attack";
			}
			
		}
		// The hit reaction turns the enemy to face back toward the camera, then after 20 steps it
		// returns to idle within 1 unit, or else to run.
		if(curr_anim == "get_hit"){
			transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(transform.rotation.eulerAngles.x,180+my_camera.transform.rotation.eulerAngles.y,transform.rotation.eulerAngles.z),0.3f);
			back_to_run++;
			if(back_to_run>20){
			
				if(Vector3.Distance(transform.position,gg_s.transform.position)<1){
				curr_anim = "idle";
				}else{
				curr_anim = "run";	
				}
				
			}
		}
		if(curr_anim == "attack"){
			transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(gg_s.transform.position-transform.position),0.3f);
		}
		}else{
			curr_anim = "idle";
			shock_time-=1;
		}
		if(curr_anim != pre_anim){
			my_anim.CrossFadeInFixedTime(curr_anim,0.35f);
			pre_anim = curr_anim;
		}
	
		
	}
	
	void  attack_event (){
		
		
		if(Vector3.Distance(transform.position,gg_s.transform.position)<2){
			gg_s.set_damage(10);
		}
	}
	
	void  attack_start (){
		
		// A 100-step cooldown spaces out attack sounds.
		if(sound_rel == 0){
			sound_rel = 100;
				sound_controller_s.sound_play("sound_attack2",transform.position);
		}
	
	}
	/// <summary>
	/// The direction reduces to dir normalized, and the mask leaves out layer 2; with no hit, the
	/// result has a null collider, which FixedUpdate reads as airborne.
	/// </summary>
	private RaycastHit my_ray (Vector3 start_pos ,Vector3 dir , float dist  ){
		Debug.DrawRay(start_pos, (start_pos + dir-start_pos).normalized * dist, Color.white);
		Debug.DrawRay(start_pos, (start_pos + dir-start_pos).normalized * 0.1f, Color.blue);
		RaycastHit myray;
		Physics.Raycast(start_pos, (start_pos + dir-start_pos).normalized, out myray, dist,~(1 << 2));
	
		return myray;
	}
	
	void  set_attack_end (){
		attack_end = 1;
		
	}
	
	
	
	public void  set_damage ( float value  ){
		if(my_rigid != null){
		
		hp-=value;
		back_to_run = 0;
		curr_anim = "get_hit";
		curr_speed = 0;
		my_rigid.AddForce(my_camera.transform.forward*1000);
		allow_run = 1;
		// one_destroy stops death from running twice; Destroy takes effect at the end of the
		// frame, so the spawns below can still read this transform.
		if(hp<=0&&one_destroy == 0){
			one_destroy = 1;
			Destroy(gameObject);
			
			Instantiate(enemy1_end,transform.position,transform.rotation);
			Instantiate(blood_exp,transform.position,transform.rotation);
			
			sound_controller_s.sound_play("sound_monster_end3",transform.position);
			// With coin_percent at 50, about half of deaths drop coin_need coins at once.
			if(coin_percent>Random.value*100){
				
				for(var i = 0;i<coin_need;i++){
				Instantiate(coin,transform.position,transform.rotation);
				}
			}
		
		}
		}
		
	}
	
	float shock_time;
	void  shock_now ( float value  ){
		shock_time = value;
		allow_run = 1;
	
	}
}
