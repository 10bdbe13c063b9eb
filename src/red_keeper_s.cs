/*
 * Acts as a one-time pickup. When the gg object comes within 1.5 units, it spawns an effect and a
 * timed message and plays a sound. It sets gg_s health and energy to 100 and tops up ammo to
 * minimums that depend on the loaded scene, then destroys itself.
 */
using UnityEngine;

public class red_keeper_s : MonoBehaviour 
{
	private GameObject gg;
	private gg_s gg_s;
	public GameObject eff;
	public GameObject fast_message;
	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;
	
	// Use this for initialization
	void Start () 
	{
		gg = GameObject.Find ("gg");
		gg_s = gg.GetComponent <gg_s>();
		sound_controller = GameObject.Find ("sound_controller");
		sound_controller_s = sound_controller.GetComponent <sound_controller_s>();
	}
	
	void FixedUpdate () 
	{
		if (Vector3.Distance (transform.position, gg.transform.position) < 1.5f)
		{
			Instantiate (eff, transform.position, Quaternion.Euler (-90, 0, 0));
			GameObject f_m = (GameObject) Instantiate (fast_message, transform.position, Quaternion.Euler (-90, 0, 0));
			sound_controller_s.sound_play ("sound_soul_keeper", transform.position);
			f_m.SendMessage ("set_text", "only pain will show the true way");
			f_m.SendMessage ("set_time", 300);
			// Health and energy are assigned, not added, so a value above 100 is lowered to 100.
			gg_s.hp = 100;
			gg_s.energy = 100;
			
			// Each scene block raises an ammo pool only when that pool is below its threshold. In
			// scene2 to scene4 the new value can be higher than the threshold: ammo2 at 15 in
			// scene3 becomes 40, while ammo2 at 25 stays 25. In any scene not named here, ammo is
			// left unchanged.
			if (Application.loadedLevelName == "scene1")
			{
				if (gg_s.ammo < 9)
				{
					gg_s.ammo = 9;
				}
				if (gg_s.ammo2 < 20)
				{
					gg_s.ammo2 = 20;
				}
				if (gg_s.ammo3 < 2)
				{
					gg_s.ammo3 = 2;
				}
				if (gg_s.ammo4 < 200)
				{
					gg_s.ammo4 = 200;
				}
			}
			if (Application.loadedLevelName == "scene2")
			{
				if (gg_s.ammo < 9)
				{
					gg_s.ammo = 9;
				}
				if (gg_s.ammo2 < 20)
				{
					gg_s.ammo2 = 30;
				}
				if (gg_s.ammo3 < 2)
				{
					gg_s.ammo3 = 3;
				}
				if (gg_s.ammo4 < 200)
				{
					gg_s.ammo4 = 300;
				}
			}
			if (Application.loadedLevelName == "scene3")
			{
				if (gg_s.ammo < 9)
				{
					gg_s.ammo = 9;
				}
				if (gg_s.ammo2 < 20)
				{
					gg_s.ammo2 = 40;
				}
				if (gg_s.ammo3 < 2)
				{
					gg_s.ammo3 = 4;
				}
				if (gg_s.ammo4 < 200)
				{
					gg_s.ammo4 = 500;
				}
			}
			if (Application.loadedLevelName == "scene4")
			{
				if (gg_s.ammo < 9)
				{
					gg_s.ammo = 9;
				}
				if (gg_s.ammo2 < 20)
				{
					gg_s.ammo2 = 30;
				}
				if (gg_s.ammo3 < 2)
				{
					gg_s.ammo3 = 4;
				}
				if (gg_s.ammo4 < 200)
				{
					gg_s.ammo4 = 300;
				}
			}
			Destroy (gameObject);
		}
	}
}
