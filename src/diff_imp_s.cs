/*
 * Easy difficulty button. While its pgs scale is above 1, it writes the easy description into the
 * diff_description text. On a press it resets progress for a new game with CW4_mode 1 and loads
 * scene_intro, then covers the screen with image.
 */
using UnityEngine;

public class diff_imp_s : MonoBehaviour
{

	pgs pgs;
	
	pgs diff_desc;
	
	
	public Texture2D image;
	private int show=0;
	
	
	
	void Start ()
	{
	
	
		pgs = GetComponent<pgs>();
		diff_desc=GameObject.Find("diff_description").GetComponent<pgs>();
	}
	
	
	
	void Update ()
	{
		
		
		if(pgs.scale>1.0f){
		
		diff_desc.TextSettings.one_string="                                  Easy mode.\n-You will get three -Demon Roars- with each control point.\n-Energy is slower.\n-All HP is restored when you touch the Soul Keeper\n-Ememies Health reduced by 25%.\n-Bosses will hit you with reduced power.";
		
		}
		
		
		if(pgs.pressed){
		// Unlocks only the first chapter entry and clears the saved scene and save flag, so load_s
		// and base_continue_s show as disabled afterward.
		PlayerPrefs.SetFloat("CW4_clear",1);
		PlayerPrefs.SetFloat("CW4_mode",1);
		PlayerPrefs.SetString("CW4_scene",string.Empty);
		PlayerPrefs.SetFloat("CW4_save",0);
		PlayerPrefs.SetFloat("CW4_survivor",0);
		PlayerPrefs.SetFloat("CW4_first_room",0);
		Application.LoadLevel("scene_intro");
		show=1;
		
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
