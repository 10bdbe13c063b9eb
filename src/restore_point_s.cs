/*
 * Trades collected coins for rewards once, on the first contact with gg within 1.5 units. The
 * rewards depend on coin_count_s.count and on the difficulty stored under CW4_mode: Demon Roar,
 * ammo for earned weapons and health. It also sets energy_time, shows a summary message and resets
 * the coin count. With no coins it only shows a refusal message. After any contact, del is set, so
 * later steps sink the object by 0.1 per step until y reaches -1.3, and then it is destroyed.
 */
using UnityEngine;

public class restore_point_s : MonoBehaviour 
{
	private coin_count_s coin_count_s;
	public GameObject fast_message;
	
	private float add_machinegun;
	private float add_plasm;
	private float add_launcher;
	private float add_hp;
	private string final_string;
	private GameObject gg;
	private gg_s gg_s;
	private int one_enter;
	private int del;
	public GameObject eff;
	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;
	private float diff_level;
	
	// Use this for initialization
	void Start () 
	{
		sound_controller = GameObject.Find ("sound_controller");
		sound_controller_s = sound_controller.GetComponent <sound_controller_s>();
		
		gg = GameObject.Find ("gg");
		gg_s = gg.GetComponent <gg_s>();
		// If gg is already dead when this starts, the point destroys itself and never looks up the
		// coin counter.
		if (gg_s.hp > 0)
		{
			coin_count_s = GameObject.Find ("coin_count").GetComponent <coin_count_s>();
		}
		else
		{
			Destroy (gameObject);
		}
		
		diff_level = PlayerPrefs.GetFloat ("CW4_mode");
	}
	
	void FixedUpdate () 
	{
		if (del == 0)
		{
			if (one_enter == 0 && Vector3.Distance (transform.position, gg.transform.position) < 1.5f)
			{
				one_enter = 1;
				del = 1;
				if (coin_count_s.count > 0)
				{
					sound_controller_s.sound_play ("sound_soul_keeper", transform.position);
					
					Instantiate (eff, transform.position, Quaternion.Euler (-90, 0, 0));
					
					// Any other CW4_mode value, including the 0 that GetFloat returns for a
					// missing key, leaves every add_ value at 0. In that case only energy_time
					// changes.
					if (diff_level == 1)
					{
						gg_s.add_cry();
						final_string += "DEMON ROAR+1\n";
						// With 12 coins: machinegun 100+60=160, plasm 10+Floor(9.6)=19, launcher
						// 1+Floor(1.2)=2, health 112, which is later capped to 100.
						add_machinegun = 100 + Mathf.Floor (coin_count_s.count*5);
						add_plasm = 10 + Mathf.Floor (coin_count_s.count*0.8f);
						add_launcher = 1 + Mathf.Floor (coin_count_s.count*0.1f);
						add_hp = 100 + coin_count_s.count;
					}
					if (diff_level == 2)
					{
						gg_s.add_cry();
						final_string += "DEMON ROAR+1\n";
						add_machinegun = 50 + Mathf.Floor (coin_count_s.count*5);
						add_plasm = 5 + Mathf.Floor (coin_count_s.count*0.8f);
						add_launcher = 1 + Mathf.Floor (coin_count_s.count*0.1f);
						// Below 10 coins, add_hp stays 0 and the HEALTH line is skipped.
						// Difficulty 3 also withholds Demon Roar below 10 coins.
						if (coin_count_s.count >= 10)
						{
							add_hp = 10 + coin_count_s.count;
						}
					}
					if (diff_level == 3)
					{
						if (coin_count_s.count >= 10)
						{
							gg_s.add_cry();
							final_string += "DEMON ROAR+1\n";
							add_hp = 10 + coin_count_s.count;
						}
						add_machinegun = 50 + Mathf.Floor (coin_count_s.count*5);
						add_plasm = 5 + Mathf.Floor (coin_count_s.count*0.8f);
						add_launcher = 1 + Mathf.Floor (coin_count_s.count*0.1f);
					}
					
					// Ammo is added only for weapons flagged as earned, and each pool is clamped
					// to its max.
					if (gg_s.weapon_earned4 == 1 && add_machinegun > 0)
					{
						final_string += "ROLLING DEATH+" + add_machinegun.ToString() + "\n";
						gg_s.ammo4 += add_machinegun;
						if (gg_s.ammo4 > gg_s.max_ammo4)
						{
							gg_s.ammo4 = gg_s.max_ammo4;
						}
					}
					
					if (gg_s.weapon_earned2 == 1 && add_plasm > 0)
					{
						final_string += "SOUL EATER+" + add_plasm.ToString() + "\n";
						gg_s.ammo2 += add_plasm;
						if (gg_s.ammo2 > gg_s.max_ammo2)
						{
							gg_s.ammo2 = gg_s.max_ammo2;
						}
					}
					
					if (gg_s.weapon_earned3 == 1 && add_launcher > 0)
					{
						final_string += "CEMETERY MAULER+" + add_launcher.ToString() + "\n";
						gg_s.ammo3 += add_launcher;
						if (gg_s.ammo3 > gg_s.max_ammo3)
						{
							gg_s.ammo3 = gg_s.max_ammo3;
						}
					}
					
					if (add_hp > 0)
					{
						final_string += "HEALTH+" + add_hp.ToString() + "\n";
						gg_s.hp += add_hp;
						if (gg_s.hp > 100)
						{
							gg_s.hp = 100;
						}
					}
					// Energy time is assigned, not added: 12 coins give 240.
					gg_s.energy_time = (int)(coin_count_s.count) * 20;
					
					
					GameObject f_m;
					f_m = (GameObject) Instantiate (fast_message, transform.position, transform.rotation);
					f_m.SendMessage ("set_text",  final_string);
					
					// blood_screen is told the new health before the counter is cleared.
					GameObject.Find ("blood_screen").SendMessage ("set_pre_hp", gg_s.hp);
					coin_count_s.count = 0;
				}
				else
				{
					GameObject f_m;
					f_m = (GameObject) Instantiate (fast_message, transform.position, Quaternion.Euler (-90, 0, 0));
					f_m.SendMessage ("set_text",  "I NEED SOULS, BOY!");
				}
			}
		}
		else
		{
			if (transform.position.y > -1.3f)
			{
				transform.position -= new Vector3 (0, 0.1f, 0);
			}
			else
			Destroy (gameObject);
		}
	}
}
