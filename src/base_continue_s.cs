/*
 * Acts as the continue button. CW4_save is read once at Start, and only a value of exactly 1
 * enables the button at full alpha; any other value dims it to 0.4 and turns the button flag off.
 */
using UnityEngine;

public class base_continue_s : MonoBehaviour
{

	
	
	pgs pgs;

	float was_save;
	
	
	public Texture2D image;
	private int show=0;
	
	
	void Start ()
	{
	
		pgs = GetComponent<pgs>();
		
		was_save=PlayerPrefs.GetFloat("CW4_save");

	}
	
	
	
	void Update ()
	{
	
		
		if(was_save==1){
		pgs.alpha=1.0f;
		pgs.ImageSettings.button=true;
			if(pgs.pressed){
			Application.LoadLevel("chapter_select");
			// Set after the load call, so OnGUI covers the screen with image until the new scene
			// replaces this one.
			show=1;
			}
		}
		else{
		pgs.alpha=0.4f;
		pgs.ImageSettings.button=false;
		
		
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
