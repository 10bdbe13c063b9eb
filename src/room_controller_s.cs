/*
 * Runs one arena room. Start reads the room number from the root name, takes the first-tag and
 * second-tag gates nearest the grid centre, and gathers the cross marker and enemy spawn points.
 * When the player enters, the room saves a checkpoint, heals by difficulty and starts the fight.
 * Each physics step, enemy_controller spawns enemies until every quota is met and none remain,
 * then sets complete. gate_control moves the gates and shows the next room. Boss rooms skip
 * enemy_controller, so in a boss room this class sets complete only through the Update key
 * combination.
 */
using UnityEngine;
using System.Collections.Generic;

public class room_controller_s : MonoBehaviour {

	public GameObject create_eff;

	public int start_fight;

	private Component[] all_obj;

	private int i;

	private GameObject close_first;
	private GameObject open_second;

	private int time_to_destroy;

	public int complete;
	private int complete_rel;

	private float centr_x;
	private float centr_z;

	private grid_creator_s grid_creator_s;

	private GameObject[] all_first_gate;
	private GameObject[] all_second_gate;

	private Vector3 grid_centr;

	private int total_rooms;

	private level_controller_s level_controller_s;

	private int this_room_number;


	/// <summary>
	/// Gates farther than 100000 units from the grid centre are never chosen.
	/// </summary>
	private float nearest_dist=100000;

	private gg_s gg_s;

	private GameObject my_cross;

	private Component[] for_cross;

	private GameObject sound_controller;

	private sound_controller_s sound_controller_s;

	private List<GameObject> my_enemy_points=new List<GameObject>();

	public GameObject[] all_enemies;
	private int enemy_rel;

	/// <summary>
	/// Number of steps to wait after the fight starts before spawning. first_rel stops at 100, so a
	/// value of 100 or more never spawns.
	/// </summary>
	public int await_time=50;
	/// <summary>
	/// These are indexed by enemy type, so all_enemies, enemy_need and enemy_max cover at most 10
	/// types. enemy_need and enemy_max need at least as many entries as all_enemies.
	/// </summary>
	private int[] curr_count=new int[10];
	private int[] created=new int[10];

	public int enemy_need_rel;
	public int[] enemy_max;
	public int[] enemy_need;

	private int first_rel;

	private GameObject[] under_tag;

	private GameObject arrow;

	public GameObject room_clear;

	public GameObject restore_point;

	public GameObject fast_message;

	public int restore_point_need=1000;

	private int restore_point_rel;

	private coin_count_s coin_count_s;

	public bool boss_room;

	public int keeper_times=2;

	private float diff_level;

	// Use this for initialization
	void Start () {


		diff_level=PlayerPrefs.GetFloat("CW4_mode");


		sound_controller=GameObject.Find("sound_controller");

		sound_controller_s=sound_controller.GetComponent<sound_controller_s>();


		level_controller_s=GameObject.Find("level_controller").GetComponent<level_controller_s>();
	
		grid_creator_s=transform.root.gameObject.GetComponent<grid_creator_s>();

		// The grid centre is the origin plus half the grid extent: origin x 0, size_x 10 and
		// cell_size 2 give centr_x 10.
		centr_x=grid_creator_s.transform.position.x+grid_creator_s.size_x*grid_creator_s.cell_size/2;
		centr_z=grid_creator_s.transform.position.z+grid_creator_s.size_y*grid_creator_s.cell_size/2;

		grid_centr=new Vector3(centr_x,transform.position.y,centr_z);


		// 'room3' gives 3; a root name without digits after its last 'm' makes int.Parse throw.
		this_room_number=int.Parse(get_last_numbers(transform.root.name,"m"));

	



		all_first_gate=GameObject.FindGameObjectsWithTag("tag_first_gate");
		all_second_gate=GameObject.FindGameObjectsWithTag("tag_second_gate");



		// The nearest gate of each tag to the grid centre is taken as this room's entry and exit
		// gate; nearest_dist is reset between the two searches.
		for(i=0;i<all_first_gate.Length;i++) {

			float dist=Vector3.Distance(grid_centr,all_first_gate[i].transform.position);

			if(dist<nearest_dist) {
				close_first=all_first_gate[i];
				nearest_dist=dist;
			}

		}

		nearest_dist=100000;

		for(i=0;i<all_second_gate.Length;i++) {

			float dist=Vector3.Distance(grid_centr,all_second_gate[i].transform.position);
			
			if(dist<nearest_dist) {
				open_second=all_second_gate[i];
				nearest_dist=dist;
			}
			
		}


		// Searches the whole root hierarchy, active objects only. If several objects are named
		// cross, the last one found is used.
		for_cross=transform.root.GetComponentsInChildren<Transform>();

		for(i=0;i<for_cross.Length;i++) {

			if(for_cross[i].gameObject.name=="cross") {

				my_cross=for_cross[i].gameObject;

			}

			if(for_cross[i].gameObject.tag=="enemy_point") {

				my_enemy_points.Add(for_cross[i].gameObject);
				
			}


		}

		GetComponent<Renderer>().enabled=false;

		gg_s=GameObject.Find("gg").GetComponent<gg_s>();

		arrow=GameObject.Find("arrow");

		coin_count_s=GameObject.Find("coin_count").GetComponent<coin_count_s>();

	}
	
	void FixedUpdate () {

		if(boss_room==false) {
			enemy_controller();
		}

		gate_control();

	}

	void Update () {

		// Holding F4, G and H during an unfinished fight marks it complete and destroys every
		// enemy-tagged object.
		if(Input.GetKey(KeyCode.F4) && Input.GetKey("g")&& Input.GetKey("h") && start_fight==1 && complete==0) {

			complete=1;

			GameObject[] alive_enemies;

			alive_enemies=GameObject.FindGameObjectsWithTag("enemy");

			for(int i=0;i<alive_enemies.Length;i++) {

				Destroy(alive_enemies[i]);

			}


		}



	}

	void OnTriggerEnter(Collider coll) {

		if(coll.name=="gg" && start_fight==0) {

			start_fight=1;

			time_to_destroy=1;

			print("Start Fight in "+transform.root.name);

			// The checkpoint stores the cross's x and z at height 0.9, not the player's position.
			// level_controller_s reads these keys back when CW4_now_loading is 1.
			PlayerPrefs.SetFloat("CW4_room_for_load", this_room_number);

			PlayerPrefs.SetFloat("CW4_x",my_cross.transform.position.x);
			PlayerPrefs.SetFloat("CW4_y",0.9f);
			PlayerPrefs.SetFloat("CW4_z",my_cross.transform.position.z);

			PlayerPrefs.SetFloat("CW4_ammo1",gg_s.ammo);
			PlayerPrefs.SetFloat("CW4_ammo2",gg_s.ammo2);
			PlayerPrefs.SetFloat("CW4_ammo3",gg_s.ammo3);
			PlayerPrefs.SetFloat("CW4_ammo4",gg_s.ammo4);

			PlayerPrefs.SetFloat("CW4_weapon_earned1",gg_s.weapon_earned1);
			PlayerPrefs.SetFloat("CW4_weapon_earned2",gg_s.weapon_earned2);
			PlayerPrefs.SetFloat("CW4_weapon_earned3",gg_s.weapon_earned3);
			PlayerPrefs.SetFloat("CW4_weapon_earned4",gg_s.weapon_earned4);


			PlayerPrefs.SetFloat("CW4_souls",coin_count_s.count);

			PlayerPrefs.SetString("CW4_scene",Application.loadedLevelName);


			PlayerPrefs.SetFloat("CW4_cry",gg_s.cry_count);

			PlayerPrefs.SetFloat("CW4_save",1);


			// Difficulty 1 heals 100 and adds three cries, difficulty 2 heals 50 and adds one, and
			// difficulty 3 heals 25 and adds one only in a boss room. hp is capped at 100, so 80
			// on difficulty 2 becomes 100.
			if(diff_level==1) {

				gg_s.hp+=100;

				if(gg_s.hp>100) {

					gg_s.hp=100;

				}

				GameObject.Find("blood_screen").SendMessage("set_pre_hp",gg_s.hp);

				gg_s.add_cry();
				gg_s.add_cry();
				gg_s.add_cry();

			}


			if(diff_level==2) {

				gg_s.hp+=50;
				
				if(gg_s.hp>100) {
					
					gg_s.hp=100;
					
				}

				GameObject.Find("blood_screen").SendMessage("set_pre_hp",gg_s.hp);

				gg_s.add_cry();

			}

			if(diff_level==3) {

				gg_s.hp+=25;
				
				if(gg_s.hp>100) {
					
					gg_s.hp=100;
					
				}

				GameObject.Find("blood_screen").SendMessage("set_pre_hp",gg_s.hp);

				if(boss_room==true) {

					gg_s.add_cry();

				}
				
			}



				gg_s.update_cry();

			gg_s.set_block_impact();

			my_cross.SendMessage("del_me");

			sound_controller_s.sound_play("sound_start_fight",transform.position);


			GameObject.Find("music_controller").SendMessage("play_music");


			arrow.SetActive(false);

			// The entry gate's parent receives hide_inside, which gate_s uses to hide its
			// gate_temp objects.
			close_first.transform.parent.SendMessage("hide_inside");

			gg_s.energy=100;

		}

	}

	void gate_control() {

		// room0 is tested on the parent's name, whereas room numbers come from the root's name.
		if(start_fight==1 && transform.parent.name!="room0" && close_first!=null) {


			// A Lerp at 0.15 keeps 85% of the remaining gap each step, so a 2.2 gap shrinks to
			// about 0.43 after 10 steps.
			close_first.transform.position=Vector3.Lerp(close_first.transform.position,new Vector3(close_first.transform.position.x,1.3f,close_first.transform.position.z),0.15f);

		
		}


		if(time_to_destroy>0) {

			if(time_to_destroy<31) {
				time_to_destroy++;
			}

			// Destroys the room numbered one lower, 29 steps after the player enters. room0 looks
			// for room-1, finds nothing and only prints.
			if(time_to_destroy==30) {

			GameObject destroy_model=GameObject.Find("room"+(int.Parse(get_last_numbers(transform.root.name,"m"))-1).ToString());

			if(destroy_model!=null) {

				print("destroy"+destroy_model);
				
				Destroy(destroy_model);

			}else {

				print("no deleted last room");
			}

			}

		
		}




		if(complete==1) {

			// level_controller_s.room_count ends one past the highest room found, so the last room
			// prints instead of opening a next one.
			if(this_room_number+1<level_controller_s.room_count) {

			complete_rel++;

				// Runs once: shows the arrow, activates the next room and shows the exit gate's
				// gate_temp objects.
				if(complete_rel==1) {

					arrow.SetActive(true);

					GameObject.Find("level_controller").SendMessage("show_room",int.Parse(get_last_numbers(transform.root.name,"m"))+1);
					open_second.transform.parent.SendMessage("show_inside");

				}

			// For complete_rel 1 to 49, the exit gate and the first_close under its parent rise
			// toward y 3.5. first_close must exist there, or the Lerp line throws.
			if(complete_rel<50) {

				open_second.transform.position=Vector3.Lerp(open_second.transform.position,new Vector3(open_second.transform.position.x,3.5f,open_second.transform.position.z),0.15f);

				Component[] all_obj=open_second.transform.parent.gameObject.GetComponentsInChildren<Transform>();

				GameObject first_close=null;

				for(i=0;i<all_obj.Length;i++) {

					if(all_obj[i].name=="first_close") {
						first_close=all_obj[i].gameObject;
					}

				}

				first_close.transform.position=Vector3.Lerp(first_close.transform.position,new Vector3(first_close.transform.position.x,3.5f,first_close.transform.position.z),0.15f);


			}

			}else {

				print("all_rooms_completed");


			}

		}

	}

	void enemy_controller () {

		if(start_fight==1 && complete ==0) {


			// With restore_point_need at 1000, a keeper is tried every 1001 steps. keeper_times
			// still drops when a restore point already exists and none is spawned.
			if(keeper_times>0) {

				restore_point_rel++;

				if(restore_point_rel>restore_point_need) {

					restore_point_rel=0;

					if(GameObject.Find("restore_point(Clone)")==null) {

						Vector2 keeper_pos=grid_creator_s.get_free_coord();

						Instantiate(restore_point,new Vector3(keeper_pos.x,0.24f,keeper_pos.y),Quaternion.Euler(0,0,0));

						GameObject message;

						message=(GameObject)Instantiate(fast_message,transform.position,transform.rotation);

						message.SendMessage("set_text","THE SOUL KEEPER ARRIVED!");

					}
					
					keeper_times--;

				}

			}

			if(first_rel<100) {
				first_rel++;
			}

			// After the wait, a spawn tick runs every enemy_need_rel plus one steps.
			if(first_rel>await_time) {

				enemy_rel++;

				if(enemy_rel>enemy_need_rel) {

					enemy_rel=0;

					for(int i=0;i<all_enemies.Length;i++) {

						// Spawns at most one enemy per type per tick, and only while that type is
						// needed, below its live cap and short of its quota.
						if(enemy_need[i]>0 && curr_count[i]<enemy_max[i] && created[i]<enemy_need[i]) {

						created[i]++;

						// Random index from 0 to Count-1; Random.value of exactly 0 gives 0.
						int rand_enemy_point=Mathf.Max(0,(int)Mathf.Ceil(Random.value*my_enemy_points.Count)-1);

						sound_controller_s.sound_play("sound_monster_create",my_enemy_points[rand_enemy_point].transform.position);

						GameObject enemy;
						
						enemy=(GameObject)Instantiate(all_enemies[i],my_enemy_points[rand_enemy_point].transform.position,my_enemy_points[rand_enemy_point].transform.rotation);
						
						// The name 'enemy'+i lets the recount below parse the type back from the
						// digits after 'y'. Any enemy-tagged object whose name does not end that
						// way makes int.Parse throw.
						enemy.name="enemy"+i;
						
						// Keeps the prefab's own height instead of the spawn point's.
						enemy.transform.position=new Vector3(enemy.transform.position.x,all_enemies[i].transform.position.y,enemy.transform.position.z);

						// Type 6 spawns without create_eff.
						if(i!=6) {
						Instantiate(create_eff,new Vector3(enemy.transform.position.x,create_eff.transform.position.y,enemy.transform.position.z),Quaternion.Euler(-90,0,0));
						}
							
					}
					}

					// Live counts are rebuilt from scratch each tick from every enemy-tagged
					// object in the scene.
					for(int i=0;i<10;i++) {
						curr_count[i]=0;
					}

					under_tag=GameObject.FindGameObjectsWithTag("enemy");

					for(int i=0;i<under_tag.Length;i++) {

						int enemy_type=int.Parse(get_last_numbers(under_tag[i].name,"y"));

						curr_count[enemy_type]++;

					}

					int all_killed=1;

					for(int i=0;i<enemy_need.Length;i++) {

						// The room clears only when every type has spawned its full quota and none
						// are alive; a type with a quota of 0 counts as done once none of it is
						// alive.
						if(created[i]<enemy_need[i] || curr_count[i]!=0) {
							all_killed=0;
						}

					}

					if(all_killed==1 && complete==0) {

						complete=1;

						GameObject.Find("music_controller").SendMessage("play_ambient");

						sound_controller_s.sound_play("sound_start_fight",transform.position);

						Instantiate(room_clear,transform.position,transform.rotation);

						// CW4_first_room makes the first_room unlock happen only once across
						// sessions.
						if(PlayerPrefs.GetFloat("CW4_first_room")==0) {
							PlayerPrefs.SetFloat("CW4_first_room",1);
							GameObject.Find("ach_controller").SendMessage("unlock","first_room");
						}


						// These unlocks need room 0 of the named scene cleared with hp at exactly
						// 100; insect_killer also needs difficulty 3.
						if(Application.loadedLevelName=="scene4" && this_room_number==0 && gg_s.hp==100 && gg_s.diff_level==3) {
							GameObject.Find("ach_controller").SendMessage("unlock","insect_killer");
						}

						if(Application.loadedLevelName=="scene2" && this_room_number==0 && gg_s.hp==100) {
							GameObject.Find("ach_controller").SendMessage("unlock","worms_killer");
						}

						print("completed");
					}

				}

			}

		}

	}

	/// <summary>
	/// Returns the text after the last last_char, or all of value if last_char is absent: 'enemy3'
	/// with 'y' gives '3'.
	/// </summary>
	string get_last_numbers (string value, string last_char) {
		
		
		string for_cycle=string.Empty;
		
		string fin=string.Empty;
		
		for(int i=value.Length;i>0;i--){
			
			for_cycle=value.Substring(i-1,1);
			
			if(for_cycle!=last_char) {
				
				fin+=for_cycle;
				
			}else {break;}
			
		}
		
		string refin=fin;
		
		fin=string.Empty;
		
		for(int i=refin.Length;i>0;i--){
			
			for_cycle=refin.Substring(i-1,1);
			
			fin+=for_cycle;
			
			
		}
		
		return fin;
		
		
		
	}

	/// <summary>
	/// Spawns a restore point at a free grid cell as the keeper step does, but without its timer or
	/// the keeper_times limit; the cell's second coordinate becomes z.
	/// </summary>
	void create_restore () {


		if(GameObject.Find("restore_point(Clone)")==null) {

				Vector2 keeper_pos=grid_creator_s.get_free_coord();

				Instantiate(restore_point,new Vector3(keeper_pos.x,0.24f,keeper_pos.y),Quaternion.Euler(0,0,0));

				

		}



	}

}
