/*
 * Restores a checkpoint and registers the level's rooms. When CW4_now_loading is 1 and
 * CW4_room_for_load is nonzero, Start copies the saved position, ammo, weapons and souls onto the
 * player. It then gathers the rooms named room plus a rising number into all_rooms and deactivates
 * every room except the saved one. Finally it clears the loading flag. show_room and hide_room
 * toggle rooms by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class level_controller_s : MonoBehaviour {

	public List<GameObject> all_rooms=new List<GameObject>();

	public int room_count;

	private bool one_more_room=true;
	private GameObject curr_room;

	private int room_for_load;
	private int now_loading;

	private gg_s gg_s;

	private coin_count_s coin_count_s;

	// Use this for initialization
	void Start () {
	
		gg_s=GameObject.Find("gg").GetComponent<gg_s>();

		now_loading=(int)PlayerPrefs.GetFloat("CW4_now_loading");

		coin_count_s=GameObject.Find("coin_count").GetComponent<coin_count_s>();

		if(now_loading==1) {

			room_for_load=(int)PlayerPrefs.GetFloat("CW4_room_for_load");

			if(room_for_load!=0) {


				gg_s.cry_count=0;
				gg_s.transform.position=new Vector3(PlayerPrefs.GetFloat("CW4_x"),PlayerPrefs.GetFloat("CW4_y"),PlayerPrefs.GetFloat("CW4_z"));

				gg_s.ammo=PlayerPrefs.GetFloat("CW4_ammo1");
				gg_s.ammo2=PlayerPrefs.GetFloat("CW4_ammo2");
				gg_s.ammo3=PlayerPrefs.GetFloat("CW4_ammo3");
				gg_s.ammo4=PlayerPrefs.GetFloat("CW4_ammo4");


				gg_s.weapon_earned1=(int)PlayerPrefs.GetFloat("CW4_weapon_earned1");
				gg_s.weapon_earned2=(int)PlayerPrefs.GetFloat("CW4_weapon_earned2");
				gg_s.weapon_earned3=(int)PlayerPrefs.GetFloat("CW4_weapon_earned3");
				gg_s.weapon_earned4=(int)PlayerPrefs.GetFloat("CW4_weapon_earned4");


				// cry_count was zeroed above and is restored only when CW4_again is 1; the flag is
				// cleared next, so it affects one load.
				if(PlayerPrefs.GetFloat("CW4_again")==1) {
					gg_s.cry_count=(int)PlayerPrefs.GetFloat("CW4_cry");
				}


				PlayerPrefs.SetFloat("CW4_again",0);

				coin_count_s.count=(int)PlayerPrefs.GetFloat("CW4_souls");

				gg_s.update_cry();



					

			}

		}

		// GameObject.Find sees only active objects, so the rooms must be active and numbered
		// without gaps. The loop stops at the first missing number, leaving room_count one past
		// the last room found.
		while(one_more_room) {

		curr_room=GameObject.Find("room"+room_count.ToString());

		if(curr_room!=null) {
			all_rooms.Add(curr_room);

		if(room_count!=room_for_load) {	curr_room.SetActive(false);}

			room_count++;

		}else {

			one_more_room=false;

		}

		}

		PlayerPrefs.SetFloat("CW4_now_loading",0);
	
	}
	
	void FixedUpdate () {

	}

	public void show_room (int value) {

		if(value<all_rooms.Count) {
			all_rooms[value].SetActive(true);
		}else {

			print("no_more_rooms");

		}

	}

	public void hide_room (int value) {

		all_rooms[value].SetActive(false);

	}

	/// <summary>
	/// Returns the text after the last 'm'. For 'room12' the backward scan collects '21' before
	/// reaching 'm', and the second loop reverses it to '12'.
	/// </summary>
	string get_last_numbers (string value) {


		string for_cycle=string.Empty;

		string fin=string.Empty;

		for(int i=value.Length;i>0;i--){
			
			for_cycle=value.Substring(i-1,1);
			
			if(for_cycle!="m") {
				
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
}
