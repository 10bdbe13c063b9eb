using UnityEngine;

/// <summary>
/// Titan: roams between free grid points, then roars and charges the player after the first hit.
/// </summary>
public class enemy6_s : MonoBehaviour {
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

	private int mode=1;
	private grid_creator_s grid_creator_s;
	private Vector2 free_coord;

	public GameObject target_box; //для задания куда идти
	private int mode_rel;
	private int idle_rel;
	private int mode2_rel;
	private int start_attack;
	public GameObject quake_eff;

	private int rel=0;

	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;
	private GameObject my_breath;
	private int sound_rel;

	public GameObject coin;
	public int coin_need;

	private GameObject[] all_enemy;
	
	void Start () {
		curr_anim = "idle";
		my_anim = mesh.GetComponent<Animator>();
		my_camera = GameObject.Find("camera_obj");
		
		pps = GetComponent<pps_obj_s>();
		gg_s = GameObject.Find("gg").GetComponent<gg_s>();
		my_rigid = GetComponent<Rigidbody>();

		sound_controller = GameObject.Find ("sound_controller");
		sound_controller_s = sound_controller.GetComponent<sound_controller_s>();

		my_breath = sound_controller_s.sound_play("sound_titan_breath",transform.position);
		my_breath.transform.parent = transform;

		
		if(gg_s.diff_level==1){ //easy
			hp-=hp*0.25f;
		}
		if(gg_s.diff_level==3){ //hard
			hp+=hp*0.25f;
		}


		all_enemy = GameObject.FindGameObjectsWithTag("enemy");

		// Titans ignore collisions with each other, matched by the exact name "enemy6".
		for(int i=0;i<all_enemy.Length;i+=1){ //проходим по врагам
			if(all_enemy[i].name=="enemy6"){ //если ура монстр
				Physics.IgnoreCollision(GetComponent<Collider>(), all_enemy[i].GetComponent<Collider>());
			}
		}
	}

	void FixedUpdate () {
		if(sound_rel>0){
			sound_rel-=1;
		}


		rel++;
		// Delayed until step 2, likely so pps's grid is ready; it reruns whenever mode_rel is
		// reset after an attack.
		if(rel>1 && mode_rel == 0){ //один раз в начале ищем точку назначения
			mode_rel = 1;
			free_coord = pps.grid_creator_s.get_free_coord();
			// target_box is detached so it stays fixed at the destination while this object moves.
			target_box.transform.parent = null;
			target_box.transform.position = new Vector3(free_coord.x, 2.7f, free_coord.y);
		}

		//ускорение
		if(curr_speed<max_speed){
			curr_speed+=0.001f;
		}
		
		//нужно ли обновить состояние после атаки
		if(attack_end==1){
			attack_end=0;
			allow_run=1;
		}


		if(mode==1){ //основной режим ходьбы
			// Arrival is checked on the XZ plane within 2 units.
			if(Vector2.Distance(new Vector2(transform.position.x, transform.position.z), free_coord) > 2){ //если еще не пришел в точку назначения
				curr_anim = "walk";
				pps.move_to_target(target_box, curr_speed);
			} else { //если уже на месте
				curr_anim = "idle";
				idle_rel+=1;
				// After 100 idle steps the obstacle intervals are refreshed and a new free point
				// is picked.
				if(idle_rel==100){
					idle_rel=0;
					pps.force_intervals(); //заново провести поиск препятствий
					free_coord = pps.grid_creator_s.get_free_coord();
					target_box.transform.parent = null;
					target_box.transform.position = new Vector3(free_coord.x, 2.7f, free_coord.y);
				}
			}
		}
		if(mode==2){ //если в режиме атаки
			mode2_rel+=1;
			// The 60-step delay gives the roar time to play before the charge.
			if(mode2_rel>60 && start_attack==0){ //если уже можно
				if(curr_anim!="run"){ //если мы уже не бежали, то бежим
					pps.force_intervals();
					curr_anim = "run";
				}
				//бежим в сторону ГГ
				if(Vector3.Distance(transform.position, gg_s.transform.position)>2.5f){ //если еще не пришел в точку назначения
					// The charge uses a fixed speed of 0.07 instead of the accelerated curr_speed.
					pps.move_to_target(gg_s.gameObject, 0.07f);
				} else { //если уже на месте то бьем
					start_attack=1; //запрещаем бегать
					curr_anim = "attack"; //атакуем
				}
			}
		}



		//вращение при атаке
		if(curr_anim=="attack" || curr_anim=="cry"){
			transform.rotation = Quaternion.Lerp(transform.rotation, 
			                                       Quaternion.Euler(transform.rotation.eulerAngles.x,
			                                                        180+my_camera.transform.rotation.eulerAngles.y,
			                                                        transform.rotation.eulerAngles.z),
			                                       0.3f);
		}
		
		//смена анимации
		if(curr_anim!=pre_anim){
			my_anim.CrossFadeInFixedTime(curr_anim, 0.35f);
			pre_anim = curr_anim; //чтобы две разные анимации одновременно не стартовали
		}
	}

	void attack_event(){
		//если ГГ рядом, то свистим
		if(Vector3.Distance(transform.position, gg_s.transform.position)<3){
			gg_s.set_damage(10);
		}
	}

	void start_cry(){
		sound_controller_s.sound_play("sound_titan_roar",transform.position);
	}
	void sound_start_attack(){
		if(sound_rel==0){
			// The attack sound has a 300-step cooldown.
			sound_rel = 300;
			sound_controller_s.sound_play("sound_attack2",transform.position);
		}
	}

	void quake(){
		GameObject quake_eff1 = Instantiate(quake_eff, transform.position, transform.rotation) as GameObject;
		// The quake effect is placed 2 units ahead of the titan at ground height 0.1.
		quake_eff1.transform.Translate(Vector3.forward*2);
		quake_eff1.transform.position = new Vector3(quake_eff1.transform.position.x,0.1f,quake_eff1.transform.position.z);

		gg_s.camera_quake(1.8f);
		
		//если ГГ рядом, то свистим
		if(Vector3.Distance(transform.position, gg_s.transform.position)<6){
			gg_s.set_damage(10);
		}

		sound_controller_s.sound_play("sound_titan_quake",transform.position);
	}

	RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist){
		RaycastHit hit;
		Debug.DrawRay(start_pos, (start_pos+dir-start_pos).normalized*dist, Color.white); //показ
		Debug.DrawRay(start_pos, (start_pos+dir-start_pos).normalized*0.1f, Color.blue); //показ
		
		Physics.Raycast(start_pos, (start_pos+dir-start_pos).normalized, out hit, dist, -5); //создаем луч
		
		return hit;
	}

	void set_attack_end(){ //конец атаки
		attack_end=1;
		// After an attack it returns to roaming and picks a new destination on the next step.
		mode = 1; //ставим обычный режим
		mode_rel = 0;
		mode2_rel = 0;
		start_attack = 0; //можно снова запускать атаку
	}

	public void set_damage(float value){ //урон
		if(my_rigid!=null){

			// Only the first hit in roaming mode triggers the roar; hits during a charge do not
			// restart it.
			if(mode==1){ //если мы еще на основном режиме
				mode = 2; //запускаем режим крика и погони
				curr_anim = "cry";
				mode2_rel = 0;
			}

			
			
			hp-=value;
			back_to_run=0;
			curr_speed = 0;
			my_rigid.AddForce(my_camera.transform.forward*1000);
			
			allow_run = 1;
			
			if(hp<=0 && one_destroy==0){
				one_destroy=1;
				Destroy(gameObject);
				// target_box may be detached, so it goes with the titan here.
				Destroy(target_box);
				Instantiate(enemy1_end, transform.position, transform.rotation);
				Instantiate(blood_exp, transform.position, transform.rotation);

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
	}
}
