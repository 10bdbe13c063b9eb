/*
 * Each frame, writes the ammo count of the weapon chosen in gg_s, found on the object named gg,
 * into this object's pgs text.
 */
using UnityEngine;

public class ammo1_s : MonoBehaviour {
	
	pgs pgs;
	
	gg_s gg_s;

	// Use this for initialization
	void Start () 
	{ 
		pgs = GetComponent <pgs>();
		
			gg_s = GameObject.Find ("gg").GetComponent <gg_s>();
			
	}
	
	// Update is called once per frame
	void Update () 
	{
			if (gg_s.curr_weapon == 1)
			{
				// Weapon 1 adds an infinity sign, so 12 shows as "12/∞". A curr_weapon outside 1
				// to 4 leaves the text unchanged.
				pgs.TextSettings.one_string = gg_s.ammo + "/∞";
			}
			if (gg_s.curr_weapon == 2)
			{
				pgs.TextSettings.one_string = gg_s.ammo2.ToString();
			}
			if (gg_s.curr_weapon == 3)
			{
				pgs.TextSettings.one_string = gg_s.ammo3.ToString();
			}
			if (gg_s.curr_weapon == 4)
			{
				pgs.TextSettings.one_string = gg_s.ammo4.ToString();
			}
	}
}
