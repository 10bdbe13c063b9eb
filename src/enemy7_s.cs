/*
 * A melee enemy that falls when its downward ray finds no ground and otherwise chases gg through
 * pps_obj_s while more than 1.3 units away. Within that range it switches to the attack animation.
 * Animation events arrive as attack_event, which deals the damage, and set_attack_end, which
 * allows running again. set_damage resets its speed and pushes it along the camera's forward
 * direction. shock_now holds it in idle for a given number of steps.
 */
using UnityEngine;

public class enemy7_s : MonoBehaviour {


string curr_anim;
	string pre_anim;

	public GameObject mesh;
	Animator my_anim;

	GameObject my_camera;

	public GameObject enemy1_end;
	int one_destroy=0;
	public GameObject blood_exp;

	pps_obj_s pps;
	gg_s gg_s;

	float curr_speed;

	Rigidbody my_rigid;
	int attack_end=0;

	float grave_power=0;
	RaycastHit grave_ray;
	Vector3 move_dir;

	int back_to_run=1;

	public float hp=10f;
	public float max_speed=0.05f;

	int allow_run=1;
	public float coin_percent=50f;

	GameObject sound_controller;
	sound_controller_s sound_controller_s;

	GameObject my_breath;

	int sound_rel;

	public GameObject coin;
	public int coin_need;

	float shock_time=0f;


	// Use this for initialization
	void Start () {
		sound_controller=GameObject.Find("sound_controller");
		sound_controller_s=sound_controller.GetComponent<sound_controller_s>();

		curr_anim="idle";
		my_anim=mesh.GetComponent<Animator>();
		my_camera=GameObject.Find("camera_obj");
		pps=GetComponent<pps_obj_s>();
		gg_s=GameObject.Find("gg").GetComponent<gg_s>();
		my_rigid=GetComponent<Rigidbody>();
mesh.GetComponent<Animator>().speed=1+Random.value*0.3f;
		max_speed=0.07f+Random.value*0.03f;
		my_breath=sound_controller_s.sound_play("sound_enemy7_breath",transform.position);
		my_breath.transform.parent=transform;

if (gg_s.diff_level==1f)
		hp-=hp*0.25f;
		if (gg_s.diff_level==3f)
		hp+=hp*0.25f;

		}
	
	void FixedUpdate () {
		
		grave_ray=my_ray(transform.position , new Vector3(0,-1,0) , 0.3f);
		move_dir=Vector3.zero;
		if (grave_ray.collider==null)
			{
			// Fall strength grows by 0.1 per step up to 2. After the ×3 below, this gives a
			// downward velocity of up to 6 along its own up axis.
			grave_power+=0.1f;
			if (grave_power>2)
				grave_power=2;
			move_dir+=transform.up*-grave_power;
			}
		else
			grave_power=0;

		// Velocity is assigned rather than added, so each step it holds only the fall term built
		// above.
		my_rigid.velocity=move_dir*3f;

		if (shock_time<=0)
			{
		// Speed builds by 0.001 per step only while grounded, up to max_speed, which Start
		// randomises to between 0.07 and 0.10.
		if (curr_speed<max_speed && grave_power==0)
			curr_speed+=0.001f;

		// The set_attack_end animation event re-enables running after an attack.
		if (attack_end==1)
			{
			attack_end=0;
			allow_run=1;
			}

		if (Vector3.Distance(transform.position , gg_s.transform.position)>1.3f)
			{
			if (allow_run==1 && curr_anim!="get_hit")
				{
				curr_anim="run";
				pps.move_to_target(gg_s.gameObject,curr_speed);
				}
			}
		else
			{
	if (curr_anim!="get_hit")
		{
			allow_run=0;
				curr_anim="attack";
		}	
			}

		if (curr_anim=="attack")
			{
			// While attacking it turns toward the camera's yaw plus 180 degrees and keeps its own
			// x and z angles.
			transform.rotation=Quaternion.Lerp(transform.rotation,Quaternion.Euler(transform.rotation.eulerAngles.x , 180+my_camera.transform.rotation.eulerAngles.y , transform.rotation.eulerAngles.z),0.3f);
			}
			}
		else
			{
			curr_anim="idle";
			// Each shocked step counts shock_time down by one until normal behaviour resumes.
			shock_time-=1;
			}

		if (curr_anim!=pre_anim)
			{
			// The crossfade runs only when the state name changes, so staying in a state doesn't
			// restart its animation.
			my_anim.CrossFadeInFixedTime( curr_anim , 0.35f);
			pre_anim=curr_anim;
			}

		}//FU

void attack_event()
	{
	// Range is checked again when the event fires, so gg takes no damage if it has moved beyond
	// 1.3 units by then.
	if (Vector3.Distance(transform.position , gg_s.transform.position)<1.3)
		gg_s.set_damage(10);
	
	}

private RaycastHit my_ray(Vector3 start_pos,Vector3 dir,float dist)
	{
	Debug.DrawRay(start_pos,((start_pos+dir)-start_pos).normalized*dist,Color.white);
	Debug.DrawRay(start_pos,((start_pos+dir)-start_pos).normalized*0.1f,Color.blue);
	RaycastHit output_ray;
	// Layer mask -5 has every bit set except bit 2, so the ground ray skips layer 2.
	Physics.Raycast (start_pos,((start_pos+dir)-start_pos).normalized, out output_ray, dist,-5);
	return output_ray;
	}//ray

	void set_attack_end()
	{
	attack_end=1;
	}

public void set_damage(float value)
	{
	// my_rigid is only set in Start, so damage that arrives before Start is ignored.
	if (my_rigid!=null)
	{
	hp-=value;
	curr_speed=0;

	my_rigid.AddForce(my_camera.transform.forward*1000f);

	if (hp<=0f && one_destroy==0)
		{
		one_destroy=1;
		Destroy(gameObject);
		Instantiate(enemy1_end,transform.position+new Vector3(0f,0.7f,0),transform.rotation);
		Instantiate(blood_exp,transform.position,transform.rotation);

		// With the default coin_percent of 50, coins drop on about half of deaths, and coin_need
		// copies spawn.
		if (coin_percent>Random.value*100)
			{
			for (int i=0;i<coin_need;i++)
				Instantiate(coin,transform.position,transform.rotation);
			}
		}

	}
	}

void shock_now(float value)
	{
	shock_time=value;
	// Setting allow_run here lets the enemy chase again once the shock ends, even if it was
	// mid-attack.
	allow_run=1;
	}





}
