/*
 * Spike projectile that homes toward a point set through set_pos and checks 1 unit ahead with a
 * raycast each tick. Hitting the player object deals damage by difficulty and destroys the spike.
 * Hitting a pps collider or the terrain stops it, swaps in a hide material and fades it out.
 */
using UnityEngine;

public class boss2_bullet_s : MonoBehaviour 
{

	public float speed = 0.05f;
	public GameObject mesh;
	private GameObject gg;
	private gg_s gg_s;
	private RaycastHit coll_ray;
	private int stop;

	public GameObject spike_eff;
	private int rel;
	public Material hide_mat;
	private int rel2;
	private float alpha = 1;
	private Renderer my_rend;
	private Vector3 target_pos;
	private float scale;
	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;

	void  Start()
	{
		sound_controller = GameObject.Find("sound_controller");
		sound_controller_s = sound_controller.GetComponent<sound_controller_s>();
		gg = GameObject.Find("gg");
		gg_s = gg.GetComponent<gg_s>();
		gg.SendMessage("camera_quake",0.3f);
		my_rend = mesh.GetComponent<Renderer>();
		// Each spike gets a random speed of 0.2 to 0.5 and a uniform scale of 0.5 to 1.
		speed = 0.2f + Random.value*0.3f;
		scale = 0.5f + Random.value*0.5f;
		transform.localScale = new Vector3(scale,scale,scale);
	}
	
	void  FixedUpdate()
	{	
		rel ++;
		if (rel == 2)
		{
			Instantiate(spike_eff,transform.position,transform.rotation);
		}
		if (stop == 0)
		{
			// Turns 10% toward target_pos per tick; if set_pos is never called, the target stays
			// at the world origin.
			transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.LookRotation(target_pos - transform.position),0.1f);
			transform.Translate(Vector3.forward*speed);
			coll_ray = my_ray(transform.position,transform.forward,1);
			if (coll_ray.collider != null)
			{
				if (coll_ray.collider.name == "gg")
				{				
					if (gg_s.diff_level == 1)
					{
						coll_ray.collider.SendMessage("set_damage",10);
					}
					if (gg_s.diff_level == 2)
					{
						coll_ray.collider.SendMessage("set_damage",20);
					}
					if (gg_s.diff_level == 3)
					{
						coll_ray.collider.SendMessage("set_damage",30);
					}
					Destroy(gameObject);
				}
				if (coll_ray.collider.tag == "pps_collider" || coll_ray.collider.name == "chapter2_terr")
				{
					Instantiate(spike_eff,transform.position,transform.rotation);
					sound_controller_s.sound_play("sound_spike_coll",transform.position);
					stop = 1;
					rel2 = 1;
				}
			}
		}

		if (rel2 > 0)
		{
			rel2 ++;
			// Tick 2 swaps the material, then alpha drops 0.01 per tick, so the spike is destroyed
			// after about 100 more ticks.
			if (rel2 == 2)
			{
				my_rend.material = hide_mat;
			}
			else
			{
				my_rend.material.SetColor("_Color",new Color(0.3f,0.3f,0.3f,alpha));
				alpha -= 0.01f;
				if (alpha < 0)
				{
					Destroy(gameObject);
				}
			}
		}

	}

	void  set_pos( Vector3 value)
	{
		target_pos = value;
	}

	//ライン表示兼コリジョン取得
	RaycastHit  my_ray( Vector3 start_pos,  Vector3 dir,  float dist)
	{
		Debug.DrawRay(start_pos,(start_pos + dir - start_pos).normalized * dist,Color.white);
		Debug.DrawRay(start_pos,(start_pos + dir - start_pos).normalized * 0.1f,Color.blue);
		RaycastHit coll_ray;
		Physics.Raycast(start_pos,(start_pos + dir - start_pos).normalized,out coll_ray,dist);
		return coll_ray;
	}
}
