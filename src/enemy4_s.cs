/*
 * Drives a burrowing enemy that crawls toward the gg object at ground height min_y_pos. After a
 * set number of physics steps it leaps out in an arc and dives back in. Start caches scene
 * objects, detaches the helper objects and scales hp by difficulty. FixedUpdate then switches
 * between a walking branch and a flight branch, with start_jump as the only mode flag. Launch and
 * landing each leave a hole, throw earth pieces, shake the camera and hurt gg when it is within 3
 * units.
 */
using UnityEngine;

public class enemy4_s : MonoBehaviour {
	private Vector3 target_point;
	private gg_s gg_s;
	private int new_coord_rel=0;

	public float hp = 10;

	/// <summary>
	/// Fall amount per flight step; it restarts at 0 on each launch and grows by 0.0057 every step.
	/// </summary>
	private float grave=0; //для тяжести
	private int jump_rel=0;
	private int start_jump=0;
	private float add_x;
	private float add_z;
	private Vector3 start_pos;
	private float jump_time;
	private float dir_angle;
	public GameObject worm_rot_obj, mesh, mesh_rot;
	public GameObject earth_piece;
	public GameObject earth_eff;

	public float coin_percent = 50;

	/// <summary>
	/// Fixed lift per flight step. The net climb per step is up minus grave, so the worm rises
	/// while grave is below 0.25, which takes about 43 steps, and then falls.
	/// </summary>
	private float up = 0.25f;

	private int no_move;

	public GameObject hole;
	private GameObject my_hole;

	public GameObject enemy4_end;

	private int one_destroy;


	private float need_jump_rel;

	public float min_y_pos = -0.2f;

	public GameObject blood_exp;

	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;
	private GameObject my_breath;
	private int sound_rel;

	public GameObject coin;
	public int coin_need;
	private float hole_y;

	void Start () {
		sound_controller = GameObject.Find ("sound_controller");
		sound_controller_s = sound_controller.GetComponent<sound_controller_s>();

		
		gg_s = GameObject.Find("gg").GetComponent<gg_s>();
		target_point = gg_s.transform.position;
		// The target keeps the worm's own ground height, so LookRotation in the walking branch
		// gives a level heading.
		target_point = new Vector3(target_point.x, min_y_pos, target_point.z);

		// Both helpers are unparented so the -90 pitch applied at launch does not tilt them.
		// FixedUpdate copies the worm's position onto them each step, and set_damage has to
		// destroy them itself.
		worm_rot_obj.transform.parent= null;
		earth_eff.transform.parent = null; //дочерний объект

		// Walk length in FixedUpdate steps, between 150 and 350. It is rolled once, so every jump
		// of this worm waits the same count.
		need_jump_rel = 150+Random.value*200; //рандомное количество ходьбы


		// Hole height depends on the scene; in any other scene hole_y keeps its default 0.
		if(Application.loadedLevelName=="scene2"){
			hole_y = 0.01f;
		}
		if(Application.loadedLevelName=="scene4"){
			hole_y = 0.03f;
		}


		// With hp 10, easy gives 7.5 and hard gives 12.5; other levels leave hp as set.
		if(gg_s.diff_level==1){ //easy
			hp-=hp*0.25f;
		}
		if(gg_s.diff_level==3){ //hard
			hp+=hp*0.25f;
		}
	}


	void FixedUpdate(){
		earth_eff.transform.position = new Vector3(transform.position.x, 0,transform.position.z); //отклеиваем земляной эффект

		if(start_jump==1){
			earth_eff.SetActive(false);
		} else {
			earth_eff.SetActive(true);
		}

		//вспомогательный объект отвечающий за углы
		worm_rot_obj.transform.position = transform.position;
		// The helper's forward vector sets the worm's travel during flight, so its rotation is
		// rebuilt from the worm's yaw every step.
		worm_rot_obj.transform.rotation = Quaternion.Euler(90, transform.rotation.eulerAngles.y+180,0);


		new_coord_rel+=1;
		// Every 100 steps the target is re-read from gg and jittered by up to 2 units each way on
		// x and z. For gg at x=10, z=5 the target falls in x 8..12, z 3..7. Until the first
		// refresh, the exact position read in Start is used.
		if(new_coord_rel==100){
			new_coord_rel=0;
			target_point = gg_s.transform.position;
			target_point = new Vector3(target_point.x, min_y_pos, target_point.z);
			target_point -= new Vector3(2,0,2);
			target_point += new Vector3(Random.value*4,0, Random.value*4);
		}

		jump_rel+=1;
		if(jump_rel>need_jump_rel){ //если конец хождения
			if(no_move==1){ //если наступили на крота
				// Pushing the counter back 50 means it passes need_jump_rel again after 50 more
				// steps, and the launch is retried then with no_move cleared.
				jump_rel-=50; //подождем чуток
				no_move=0;
			} else { //если можно выпрыгивать


				no_move=0;
				//разрешаем выпрыгивание
				jump_rel=0;
				grave=0;
				start_jump=1;
				dir_angle = transform.rotation.eulerAngles.y;
				transform.rotation = Quaternion.Euler(-90, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);

				start_pos = transform.position;
				mesh.transform.localRotation = Quaternion.Euler(0, 0, 0);
				jump_time=0;
				gg_s.camera_quake(0.4f);

				my_hole = Instantiate(hole, transform.position, hole.transform.rotation) as GameObject;

				my_hole.transform.position= new Vector3(my_hole.transform.position.x,hole_y,my_hole.transform.position.z);

				sound_controller_s.sound_play("sound_worm_jump",transform.position);

				//летящие камушки
				for(int i=0;i<15;i+=1){
					Instantiate(earth_piece, transform.position, transform.rotation);
				}
				//если ГГ рядом, то свистим
				if(Vector3.Distance(transform.position, gg_s.transform.position)<3){
					gg_s.set_damage(10);
				}
				
			}

		}
		
		//если в полете
		if(start_jump==1){
			jump_time+=0.04f;
			grave+=0.0057f; //гравитация растет
			transform.position = new Vector3(transform.position.x,
			                                       transform.position.y-grave,
			                                       transform.position.z);

			transform.position = new Vector3(transform.position.x,
			                                       transform.position.y+up,
			                                       transform.position.z);
			//едем вперед
			if(no_move==0){
				// If the trigger sets no_move during flight, horizontal travel stops and only the
				// vertical arc remains.
				transform.Translate(worm_rot_obj.transform.forward*0.06f);
			}

			//вращение тела
			mesh.transform.Rotate(2.5f, 0,0);

			mesh_rot.transform.Rotate(0,0,3);

			// jump_time grows 0.04 per step and passes 1 after about 26 steps. The worm starts at
			// min_y_pos, which already meets the height test, so this guard is what keeps the
			// landing from firing on the first step.
			if(transform.position.y<min_y_pos+0.3f && jump_time>1){ //если опустились после заезда
					
				//сбрасываем углы
				start_jump=0;
				mesh.transform.localRotation = Quaternion.Euler(0, 0, 0);
				// Snapping to min_y_pos and zeroing the pitch restores the walking pose before the
				// walking branch turns the worm again.
				transform.position = new Vector3(transform.position.x, min_y_pos, transform.position.z);
				transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
				gg_s.camera_quake(0.4f);

				//летящие камушки
				for(int i=0;i<15;i+=1){
					Instantiate(earth_piece, transform.position+new Vector3(0, 0.8f, 0), transform.rotation);
				}


				sound_controller_s.sound_play("sound_worm_down",transform.position);
				my_hole = Instantiate(hole, transform.position, hole.transform.rotation) as GameObject;
				my_hole.transform.position= new Vector3(my_hole.transform.position.x,hole_y,my_hole.transform.position.z);


				if(Vector3.Distance(transform.position, gg_s.transform.position)<3){
					gg_s.set_damage(10);
				}
				
			}
			

		} else { //если просто ходим
			//едем
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target_point - transform.position), 0.03f); //поворот в сторону

			// Translate works in local space, so the worm creeps 0.05 along its current facing
			// while the Lerp turns it by 3% of the remaining angle per step.
			transform.Translate(Vector3.forward*0.05f);
		}


	}


	public void set_damage(float value){
		hp-=value;
		// one_destroy keeps further hits in the same frame from spawning a second set of remains
		// and coins. Destroy only takes effect at the end of the frame, so the transform is still
		// usable below.
		if(hp<=0 && one_destroy==0){
			one_destroy=1;
			Destroy(gameObject);

			Instantiate(enemy4_end, transform.position+new Vector3(0,0.7f,0), transform.rotation);
			Instantiate(blood_exp, transform.position, transform.rotation);

			sound_controller_s.sound_play("sound_monster_end1",transform.position);

			//появление монет
			if(coin_percent>Random.value*100){ //если выпадет на % шансе то
				for(int i=0;i<coin_need;i+=1){
					Instantiate(coin, transform.position, transform.rotation);
				}
			}
			
			// earth_eff and worm_rot_obj were detached in Start, so they are not removed with this
			// object and must be destroyed here.
			Destroy(earth_eff); //удаляем прозрачный земляной слой
			Destroy(worm_rot_obj);


		}
	}

	//если наступили на крота
	void OnTriggerEnter(Collider coll){
		if(coll.tag=="pps_collider"){
			// Only colliders tagged pps_collider count, and the flag is cleared only at the launch
			// check.
			no_move=1; //если подрыв то запрещаем ему залезть
		}
	}



	void shock_now(float value){
	}
}
