/*
 * Drives a spawned coin. It is pushed upward with a random sideways spread and spins its mesh.
 * When it comes within 1 unit of the gg object it adds one to coin_count_s.count, plays a sound
 * and is destroyed. Otherwise it blinks and destroys itself after 800 physics steps.
 */
using UnityEngine;

public class coin_s : MonoBehaviour 
{
	public GameObject mesh;
	private Rigidbody my_rigid;
	private Vector3 dir;
	private float power;
	private coin_count_s coin_count_s;
	private GameObject gg;
	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;
	private int rel;
	private float alpha;
	private Renderer my_rend;
	private int alpha_rel;
	
	
	// Use this for initialization
	void Start () 
	{
		my_rigid = GetComponent <Rigidbody>();
		
		power = 50;
		
		// dir starts at zero, so after the next line each horizontal component lands in [-50, 50)
		// and the vertical one in [170, 190).
		dir -= new Vector3(power, 0, power);
		dir += new Vector3(power*2*Random.value, 170 + Random.value*20, power*2*Random.value);
		
		my_rigid.AddForce (dir);
		
		coin_count_s = GameObject.Find ("coin_count").GetComponent <coin_count_s>();
		gg = GameObject.Find ("gg");
		sound_controller = GameObject.Find ("sound_controller");
		sound_controller_s = sound_controller.GetComponent <sound_controller_s>();
		
		my_rend = mesh.GetComponent <Renderer>();
	}
	
	float rot = 30f;
	
	void FixedUpdate () 
	{
		// The spin speed drops by 0.1 per step, from 30 down to about 2.
		if (rot > 2)
		rot -= 0.1f;
		
		mesh.transform.Rotate (0, rot, 0);
		if (Vector3.Distance (transform.position, gg.transform.position) < 1)
		{
			coin_count_s.count ++;
			sound_controller_s.sound_play ("sound_coin", transform.position);
			Destroy (gameObject);
		}
		
		rel ++;
		
		// From step 601 to 699 the coin blinks in an 11-step cycle: 4 steps hidden, then 7 shown
		// at 0.8 alpha. After step 700 the cycle is 7 steps: 2 hidden, 5 shown. At step 700 itself
		// neither branch runs.
		if (rel > 600 && rel <700)
		{
			alpha_rel ++;
			if (alpha_rel < 5)
			{
				alpha = 0;
			}
			else
			{
				alpha = 1;
			}
			if (alpha_rel > 10)
			{
				alpha_rel = 0;
			}
			my_rend.material.SetColor ("_Color", new Color (1,1,1, alpha * 0.8f));
		}
		if (rel > 700)
		{
			alpha_rel ++;
			if (alpha_rel < 3)
			{
				alpha = 0;
			}
			else
			{
				alpha = 1;
			}
			if (alpha_rel > 6)
			{
				alpha_rel = 0;
			}
			my_rend.material.SetColor ("_Color", new Color (1,1,1, alpha * 0.8f));
			if (rel == 800)
			{
				Destroy (gameObject);
			}
		}
	}
}
