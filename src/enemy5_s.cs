/*
 * Runs a ground enemy that chases gg through the pps_obj_s mover and attacks at close range or
 * after seeing gg for a while. While shock_time is zero or below, FixedUpdate picks curr_anim from
 * distance, line of sight and the get_hit state. It then cross-fades the Animator whenever
 * curr_anim changes. The attack clip reaches attack_event and set_attack_end by message,
 * set_damage interrupts with get_hit and knockback, and shock_now holds the enemy in idle for a
 * number of steps.
 */
using UnityEngine;



public class enemy5_s : MonoBehaviour {
	private string curr_anim;
	private string pre_anim;

	public GameObject mesh;
	private Animator my_anim;
	private int back_to_run;

	private GameObject my_camera;

	public GameObject enemy1_end;

	private int one_destroy;

	public GameObject blood_exp;

	private pps_obj_s pps;
	private gg_s gg_s;

	public float hp=10;

	public float max_speed=0.05f;
	private float curr_speed;

	private Rigidbody my_rigid;
	private int attack_end;

	private int allow_run;

	public float coin_percent = 50;

	private float grave_power;
	private RaycastHit grave_ray;
	private Vector3 move_dir;

	public GameObject spike;

	private int see_gg;

	private RaycastHit ray_to_gg;

	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;
	private GameObject my_breath;
	private int sound_rel;

	public GameObject coin;
	public int coin_need;
	private float shock_time;

	void Start () {
		curr_anim = "idle";
		my_anim = mesh.GetComponent<Animator>();
		my_camera = GameObject.Find("camera_obj");

		pps = GetComponent<pps_obj_s>();
		gg_s = GameObject.Find("gg").GetComponent<gg_s>();
		my_rigid = GetComponent<Rigidbody>();
		
		sound_controller = GameObject.Find ("sound_controller");
		sound_controller_s = sound_controller.GetComponent<sound_controller_s>();
		
		// The breath sound is parented to this enemy so it follows it.
		my_breath = sound_controller_s.sound_play("sound_breath",transform.position);
		my_breath.transform.parent = transform;

		
		allow_run=1;


		
		if(gg_s.diff_level==1){ //easy
			hp-=hp*0.25f;
		}
		if(gg_s.diff_level==3){ //hard
			hp+=hp*0.25f;
		}
	}

	void FixedUpdate () {

		// While shocked, the whole AI is skipped and shock_time drops by one per step, so
		// shock_now(50) holds idle for 50 steps.
		if(shock_time<=0){
			if(sound_rel>0){
				sound_rel-=1;
			}
			// see_gg counts consecutive steps in which the first thing hit toward gg is named gg.
			// Any other hit resets it, and a ray that hits nothing leaves it unchanged.
			ray_to_gg = my_ray(transform.position, gg_s.transform.position-transform.position, 100);
			if(ray_to_gg.collider!=null){ //если еще не пуст
				if(ray_to_gg.collider.name=="gg"){ //видим ГГ
					see_gg+=1;
				} else {
					see_gg=0;
				}
			}

			// The probe starts 0.65 below the centre and reaches 0.2 further down. With no floor
			// there, fall strength grows 0.1 per step up to 10, so fall speed tops out at 30 after
			// 100 airborne steps.
			grave_ray = my_ray(transform.position-new Vector3(0,0.65f,0), new Vector3(0, -1, 0), 0.2f);
			move_dir = Vector3.zero;
			if(grave_ray.collider==null){ //если нет пола
				grave_power +=0.1f;
				if(grave_power>10){
					grave_power = 10;
				}
				move_dir+=transform.up*(-grave_power);
			} else {
				grave_power = 0;
			}
			
			// Velocity is replaced every step with only this falling part, so it is zero whenever
			// the probe finds floor.
			my_rigid.velocity = move_dir*3;
			
			//ускорение
			if(curr_speed<max_speed){
				// Speed ramps from 0 to a max_speed of 0.05 in 100 steps, and set_damage resets it
				// to 0.
				curr_speed+=0.0005f;
			}
			
			//нужно ли обновить состояние после атаки
			if(attack_end==1){
				attack_end=0;
				allow_run=1;
			}
			
			//если видим ГГ, то атакуем
			if(see_gg>100 && curr_anim!="get_hit"){
				allow_run=0;
				curr_anim = "attack";
				see_gg = 0;
			}
			
			//если еще не дошли то бежим
			if(Vector3.Distance(transform.position, gg_s.transform.position)>1.3f){
				if(allow_run==1 && curr_anim!="get_hit"){
					curr_anim= "run";
					pps.move_to_target(gg_s.gameObject, curr_speed);
				}
			} else { //если иначе ждет то атака
				if(curr_anim!="get_hit"){
					allow_run=0;
					curr_anim = "attack";
				}
			}
			
			//вращение при анимациях
			if(curr_anim=="get_hit"){ //
				// Turning to the camera's yaw plus 180 makes the enemy face the camera while it is
				// hit or attacking.
				transform.rotation = Quaternion.Lerp(transform.rotation, 
				                                       Quaternion.Euler(transform.rotation.eulerAngles.x,
				                                                        180+my_camera.transform.rotation.eulerAngles.y,
				                                                        transform.rotation.eulerAngles.z),
				                                       0.3f);
				back_to_run+=1;
				// After more than 10 get_hit steps the enemy returns to idle if gg is within 1
				// unit, otherwise to run.
				if(back_to_run>10){
					if(Vector3.Distance(transform.position, gg_s.transform.position)<1){
						curr_anim = "idle";
					} else {
						curr_anim = "run";
					}
				}
			}
			
			//вращение при атаке
			if(curr_anim=="attack"){ //
				transform.rotation = Quaternion.Lerp(transform.rotation, 
				                                       Quaternion.Euler(transform.rotation.eulerAngles.x,
				                                                        180+my_camera.transform.rotation.eulerAngles.y,
				                                                        transform.rotation.eulerAngles.z),
				                                       0.3f);
			}
		} else { //вышло время шока
			curr_anim="idle";
			shock_time-=1;
		}
		
		//смена анимации
		if(curr_anim!=pre_anim){
			my_anim.CrossFadeInFixedTime(curr_anim, 0.35f);
			pre_anim = curr_anim; //чтобы две разные анимации одновременно не стартовали
		}
	}

	void attack_event(){
		// The shot sound is parented to the new spike so it travels with it.
		GameObject new_sound =  sound_controller_s.sound_play("sound_spike_shot",transform.position);
		GameObject spike1=  Instantiate(spike, transform.position, transform.rotation) as GameObject;
		new_sound.transform.parent = spike1.transform;

		//если ГГ рядом, то свистим
		if(Vector3.Distance(transform.position, gg_s.transform.position)<1.3f){
				gg_s.set_damage(10);
			}
	}

	RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist){
		RaycastHit hit;
		// start_pos+dir-start_pos is just dir; normalising it lets dist alone set the ray length.
		Debug.DrawRay(start_pos, (start_pos+dir-start_pos).normalized*dist, Color.white); //показ
		Debug.DrawRay(start_pos, (start_pos+dir-start_pos).normalized*0.1f, Color.blue); //показ
		
		// Mask -5 has every bit set except bit 2, so layer 2 is skipped. On a miss the returned
		// hit has a null collider, which callers test for.
		Physics.Raycast(start_pos, (start_pos+dir-start_pos).normalized, out hit, dist, -5); //создаем луч
		
		return hit;
	}

	void set_attack_end(){ //конец атаки
		attack_end=1;
	}

	public void set_damage(float value){ //урон
		// my_rigid is assigned only in Start, so hits before Start are ignored.
		if(my_rigid!=null){
			hp-=value;
			back_to_run=0;
			curr_anim="get_hit";
			curr_speed = 0;
			// Knockback pushes along the camera's forward vector.
			my_rigid.AddForce(my_camera.transform.forward*1000);
			
			allow_run = 1;
			
			if(hp<=0 && one_destroy==0){
				// one_destroy blocks a second death spawn within the frame, since Destroy is
				// deferred.
				one_destroy=1;
				Destroy(gameObject);
				Instantiate(enemy1_end, transform.position+new Vector3(0,0.7f,0), transform.rotation);
				Instantiate(blood_exp, transform.position, transform.rotation);
				
				gg_s.SendMessage("camera_quake",0.3f);

				sound_controller_s.sound_play("sound_monster_end3",transform.position);
				
				//появление монет
				if(coin_percent>Random.value*100){ //если выпадет на % шансе то
					for(int i=0;i<coin_need;i+=1){
						Instantiate(coin, transform.position, transform.rotation);
					}
				}
			}
		}
	}


	void shock_now(float value){
		shock_time = value;
		// allow_run is set so the enemy can run again when the shock ends.
		allow_run=1;
	}
}
