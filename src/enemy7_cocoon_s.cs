/*
 * A stationary cocoon enemy. On its second physics step it moves to a free grid coordinate taken
 * from pps_obj_s and spawns create_eff. It then repeats a 350-step cycle: my_time rises by 2 per
 * step, speeding up the animator and switching the particle emitters on at 300 and 500, and at 700
 * it fires a bullet with sounds and resets. Through each cycle it spawns bursts of cocoon_eff at a
 * growing rate. It shakes its mesh when hit, and on death it spawns blood_exp and three enemy7
 * objects.
 */
using UnityEngine;

public class enemy7_cocoon_s : MonoBehaviour {

	public float hp;
	int one_destroy=0;
	public GameObject blood_exp;

	public GameObject mesh;
	Vector3 start_coord;

	float quake=0;
	public GameObject enemy7;


	GameObject sound_controller;
	sound_controller_s sound_controller_s;
	int sound_rel=0;

	pps_obj_s pps;
	Vector2 my_pos;

	public GameObject create_eff;
	int step=0;
	GameObject gg;
	gg_s gg_s;

	public GameObject cocoon_eff;
	int eff_rel=0;
	int eff_need_rel=700;

	float my_time=0;

	public GameObject mesh2;
Animator my_anim;
	int i=0;
	GameObject my_eff;

	public GameObject eff1,eff2;
	ParticleSystem eff_rend1,eff_rend2;
	ParticleSystem.EmissionModule em1,em2;

	public GameObject bullet;

	GameObject[] all_enemy;

	// Use this for initialization
	void Start () {
		sound_controller=GameObject.Find("sound_controller");
		sound_controller_s=sound_controller.GetComponent<sound_controller_s>();
		start_coord=mesh.transform.localPosition;
		gg=GameObject.Find("gg");
		gg_s=gg.GetComponent<gg_s>();
		Physics.IgnoreCollision(GetComponent<Collider>(), gg.GetComponent<Collider>());
		my_anim=mesh2.GetComponent<Animator>();

		eff_rend1=eff1.GetComponent<ParticleSystem>();
		eff_rend2=eff2.GetComponent<ParticleSystem>();
		em1=eff_rend1.emission;
		em2=eff_rend2.emission;
		em1.enabled=false;
		em2.enabled=false;

		// Difficulty 1 lowers hp by a quarter and difficulty 3 raises it by a quarter, so 40
		// becomes 30 or 50.
		if (gg_s.diff_level==1f)
			hp-=hp*0.25f;
		if (gg_s.diff_level==3f)
			hp+=hp*0.25f;

		all_enemy=GameObject.FindGameObjectsWithTag("enemy");
		// Turns off collisions with every object tagged enemy that is named enemy5.
		for (int i=0;i<all_enemy.Length;i++)
			{
			if (all_enemy[i].name=="enemy5")
				Physics.IgnoreCollision(GetComponent<Collider>(), all_enemy[i].GetComponent<Collider>());
			}

	}
	
	void FixedUpdate () {

		my_time+=2f;
		// Over a cycle the animator speed ramps from my_time 2 to 700 divided by 30, which is
		// about 0.07 up to about 23.3.
		my_anim.speed=my_time/30f;

		// Exact equality checks work here because my_time only takes even whole values starting
		// from 0.
		if (my_time==300)
			em2.enabled=true;

		if (my_time==500)
			em1.enabled=true;
	

		if (my_time==700)
			{
		my_time=0f;
		eff_need_rel=700;
		eff_rel=0;
		
		em1.enabled=false;
		em2.enabled=false;

		GameObject my_bullet=Instantiate(bullet,transform.position-new Vector3(0,1f,0),transform.rotation) as GameObject;
		GameObject my_sound=sound_controller_s.sound_play("sound_cocoon_shot",transform.position);
		// Parenting the shot sound to the bullet makes the sound travel with it.
		my_sound.transform.parent=my_bullet.transform;
		sound_controller_s.sound_play("sound_cocoon_bullet",transform.position);

			}
		else
			eff_need_rel-=1;
		

		// eff_rel gains 40 per step, while eff_need_rel loses 1 per step. The first burst comes at
		// step 18, where 720 is greater than 682. Later bursts come sooner as the threshold keeps
		// dropping, until the cycle resets it to 700.
		eff_rel+=40;
		if (eff_rel>eff_need_rel)
			{
eff_rel=0;
				// Each burst makes six cocoon_eff copies, rotated at random and scattered within
				// ±0.5 on each axis around a point one unit below the cocoon.
				for (i=0;i<6;i+=1)
				{
			 my_eff=Instantiate(cocoon_eff,transform.position-new Vector3(0f,1f,0f),Quaternion.Euler(Random.value*360f,Random.value*360f,Random.value*360f)) as GameObject;
			my_eff.transform.position-=new Vector3(0.5f,0.5f,0.5f);
			my_eff.transform.position+=new Vector3(Random.value*1f,Random.value*1f,Random.value*1f);

				}
		}

		step+=1;
		if (step==2)
			{
			// This runs only when step equals 2. set_damage requires step above 2, so damage
			// counts only after this move.
			pps=GetComponent<pps_obj_s>();
			my_pos=pps.grid_creator_s.get_free_coord();
			transform.position=new Vector3(my_pos.x,transform.position.y,my_pos.y);
			Instantiate(create_eff,transform.position-new Vector3(0,2f,0),Quaternion.Euler(-90,0,0) );
			}

		// quake decays toward 0 while the mesh eases back to start_coord.
		quake=Mathf.Lerp(quake,0,0.02f);
		mesh.transform.localPosition=Vector3.Lerp(mesh.transform.localPosition , start_coord , 0.05f );
		if (quake>0)
			{
			mesh.transform.localPosition-=(new Vector3(quake,quake,quake));
			// The two offsets together add a random jitter of between -quake and +quake on each
			// axis.
			mesh.transform.localPosition+=(new Vector3(quake*(Random.value*2),quake*(Random.value*2),quake*(Random.value*2)) );

			quake-=0.01f;
			}
		if (sound_rel>0)
			sound_rel-=1;

		}

public void set_damage(float value)
		{
		if (step>2)
		{
		quake=0.15f;
		hp-=value;

		// sound_rel limits the pain sound to at most once every 20 physics steps.
		if (sound_rel==0)
			{
			sound_rel=20;
			sound_controller_s.sound_play("sound_cocoon_pain",transform.position);
			}

		// one_destroy stops the death spawns from running again if set_damage is called before the
		// destroyed object is actually removed.
		if (hp<=0f && one_destroy==0)
			{
			one_destroy=1;
			Destroy(gameObject);
			Instantiate(blood_exp,transform.position,transform.rotation);

			for (int i=0;i<3;i+=1)
				{
				GameObject my_enemy=Instantiate(enemy7,transform.position+new Vector3(Random.value*1f , -0.5f+Random.value*0.2f , Random.value*1f ),transform.rotation) as GameObject;
				my_enemy.name="enemy7";
				}

			}
		}
		}

void shock_now(float value)
	{
	}




}
