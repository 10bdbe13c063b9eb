/*
 * Acts as the start button of the chapter select screen. It compares the selection index from
 * chapter_camera_s with CW4_clear, and dims and disables itself while the selection is locked. On
 * a press, even entries load their scene directly. Odd entries first write a full save state to
 * PlayerPrefs: spawn room, position, ammo, weapons and scene. The scene then loads at that fixed
 * point. Once started, OnGUI covers the screen with image.
 */
using UnityEngine;

public class begin_s : MonoBehaviour
{

	
	
	pgs pgs;
	
	private chapter_camera_s chapter_camera_s;
	
	/// <summary>
	/// Read once at Start; entries with curr_obj greater than or equal to this value stay locked.
	/// </summary>
	private float clear;
	
public Texture2D image;
	private int show=0;
	
	void Start ()
	{
	
		
		pgs = GetComponent<pgs>();
		
		
		chapter_camera_s = GameObject.Find("Main Camera").GetComponent<chapter_camera_s>();
		
		clear=PlayerPrefs.GetFloat("CW4_clear");
		
		// Frees the cursor and restores full audio volume on entering this screen.
		Cursor.lockState=CursorLockMode.None;
		AudioListener.volume=1;

	
	}
	
	
	
	void Update ()
	{
	
	
		
// Holding F4, G and H together sets CW4_clear to 8, unlocking indices 0 to 7, and reloads
// chapter_select so Start rereads it.
if(Input.GetKey (KeyCode.F4)&& Input.GetKey (KeyCode.G) && Input.GetKey (KeyCode.H) ){
PlayerPrefs.SetFloat("CW4_clear",8);
		Application.LoadLevel("chapter_select");
	

}
	// Example: with clear 3, indices 0 to 2 are drawn at full alpha and 3 onward are dimmed to 0.4
	// with the button flag off.
	if(chapter_camera_s.curr_obj>=clear){
		pgs.alpha=0.4f;
		pgs.ImageSettings.button=false;
		}
		else{
		pgs.alpha=1.0f;
		pgs.ImageSettings.button=true;
		
		
		}	
	
	
		if(pgs.pressed){
		
			// Checked again, so a press on a locked entry only prints BLOCK.
			if(chapter_camera_s.curr_obj>=clear){
			print ("BLOCK");
			}
			else{
			if(chapter_camera_s.curr_obj==0){
			Application.LoadLevel("scene1");
			}
			
					if(chapter_camera_s.curr_obj==1){
	// Boss entry: stores room 5, a fixed spawn point, ammo for four slots, all four weapons
	// earned, zero souls and the scene name. It sets CW4_save and CW4_now_loading before loading.
	PlayerPrefs.SetFloat("CW4_room_for_load",5);
 
 
 PlayerPrefs.SetFloat("CW4_x",121.34f);
 PlayerPrefs.SetFloat("CW4_y",0.9f);
 PlayerPrefs.SetFloat("CW4_z",22.23f);

 //player stuff
 PlayerPrefs.SetFloat("CW4_ammo1",9);
 PlayerPrefs.SetFloat("CW4_ammo2",20);
 PlayerPrefs.SetFloat("CW4_ammo3",2);
 PlayerPrefs.SetFloat("CW4_ammo4",200);
 PlayerPrefs.SetFloat("CW4_weapon_earned1",1);
 PlayerPrefs.SetFloat("CW4_weapon_earned2",1);
 PlayerPrefs.SetFloat("CW4_weapon_earned3",1);
  PlayerPrefs.SetFloat("CW4_weapon_earned4",1);
 PlayerPrefs.SetFloat("CW4_souls",0);
 
 PlayerPrefs.SetString("CW4_scene","scene1");

 PlayerPrefs.SetFloat("CW4_cry",1);
 PlayerPrefs.SetFloat("CW4_save",1);
 PlayerPrefs.SetFloat("CW4_now_loading",1);
 Application.LoadLevel("scene1");
 
			
			}
			
			
			
			
			
			
						if(chapter_camera_s.curr_obj==2){
			Application.LoadLevel("scene2");
			}
			
					if(chapter_camera_s.curr_obj==3){
	// Same save layout as entry 1, with room 7, its own spawn point and ammo counts of 9, 30, 3
	// and 300.
	PlayerPrefs.SetFloat("CW4_room_for_load",7);
 
 
 PlayerPrefs.SetFloat("CW4_x",94.797f);
 PlayerPrefs.SetFloat("CW4_y",0.9f);
 PlayerPrefs.SetFloat("CW4_z",86.718f);

 //player stuff
 PlayerPrefs.SetFloat("CW4_ammo1",9);
 PlayerPrefs.SetFloat("CW4_ammo2",30);
 PlayerPrefs.SetFloat("CW4_ammo3",3);
 PlayerPrefs.SetFloat("CW4_ammo4",300);
 PlayerPrefs.SetFloat("CW4_weapon_earned1",1);
 PlayerPrefs.SetFloat("CW4_weapon_earned2",1);
 PlayerPrefs.SetFloat("CW4_weapon_earned3",1);
  PlayerPrefs.SetFloat("CW4_weapon_earned4",1);
 PlayerPrefs.SetFloat("CW4_souls",0);
 
 PlayerPrefs.SetString("CW4_scene","scene2");

 PlayerPrefs.SetFloat("CW4_cry",1);
 PlayerPrefs.SetFloat("CW4_save",1);
 PlayerPrefs.SetFloat("CW4_now_loading",1);
 Application.LoadLevel("scene2");
 
			
			}
			
			
			
			
			
			
			
							if(chapter_camera_s.curr_obj==4){
			Application.LoadLevel("scene3");
			}
			
					if(chapter_camera_s.curr_obj==5){
	// Same save layout, with room 9 and the highest ammo counts of the four boss entries.
	PlayerPrefs.SetFloat("CW4_room_for_load",9);
 
 
 PlayerPrefs.SetFloat("CW4_x",93.99001f);
 PlayerPrefs.SetFloat("CW4_y",0.9f);
 PlayerPrefs.SetFloat("CW4_z",92.61f);

 //player stuff
 PlayerPrefs.SetFloat("CW4_ammo1",9);
 PlayerPrefs.SetFloat("CW4_ammo2",40);
 PlayerPrefs.SetFloat("CW4_ammo3",4);
 PlayerPrefs.SetFloat("CW4_ammo4",500);
 PlayerPrefs.SetFloat("CW4_weapon_earned1",1);
 PlayerPrefs.SetFloat("CW4_weapon_earned2",1);
 PlayerPrefs.SetFloat("CW4_weapon_earned3",1);
  PlayerPrefs.SetFloat("CW4_weapon_earned4",1);
 PlayerPrefs.SetFloat("CW4_souls",0);
 
 PlayerPrefs.SetString("CW4_scene","scene3");

 PlayerPrefs.SetFloat("CW4_cry",1);
 PlayerPrefs.SetFloat("CW4_save",1);
 PlayerPrefs.SetFloat("CW4_now_loading",1);
 Application.LoadLevel("scene3");
 
			
			}
			
			
			
			
			
			if(chapter_camera_s.curr_obj==6){
			Application.LoadLevel("scene4");
			}
			
					if(chapter_camera_s.curr_obj==7){
	// Same save layout, with room 10 and a scene4 spawn point.
	PlayerPrefs.SetFloat("CW4_room_for_load",10);
 
 
 PlayerPrefs.SetFloat("CW4_x",39.28f);
 PlayerPrefs.SetFloat("CW4_y",0.9f);
 PlayerPrefs.SetFloat("CW4_z",132.75f);

 //player stuff
 PlayerPrefs.SetFloat("CW4_ammo1",9);
 PlayerPrefs.SetFloat("CW4_ammo2",30);
 PlayerPrefs.SetFloat("CW4_ammo3",4);
 PlayerPrefs.SetFloat("CW4_ammo4",300);
 PlayerPrefs.SetFloat("CW4_weapon_earned1",1);
 PlayerPrefs.SetFloat("CW4_weapon_earned2",1);
 PlayerPrefs.SetFloat("CW4_weapon_earned3",1);
  PlayerPrefs.SetFloat("CW4_weapon_earned4",1);
 PlayerPrefs.SetFloat("CW4_souls",0);
 
 PlayerPrefs.SetString("CW4_scene","scene4");

 PlayerPrefs.SetFloat("CW4_cry",1);
 PlayerPrefs.SetFloat("CW4_save",1);
 PlayerPrefs.SetFloat("CW4_now_loading",1);
 Application.LoadLevel("scene4");
 
			
			}
			
			
			// Set after the load call, so the cover image draws until the new scene replaces this
			// one.
			show=1;
			print("ALLOW");
			}
		
		
		}
	
	
	}
	
	void OnGUI ()
	{
	
	
	if(show==1){
	
	GUI.depth = -10000;	
	GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),image);
	
	
	}
	
	
	}
}
