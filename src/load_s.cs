/*
 * Acts as the load button. It is enabled at full alpha only while CW4_scene holds a scene name,
 * and dimmed to 0.5 otherwise. A press then sets CW4_again and CW4_now_loading, loads that scene
 * and covers the screen with image.
 */
using UnityEngine;

public class load_s : MonoBehaviour
{

	
	
	pgs pgs;
	
public Texture2D image;
	private int show=0;
	
	void Start ()
	{
	
		
		pgs = GetComponent<pgs>();
	}
	
	
	
	void Update ()
	{
	
	
	
		if(pgs.pressed){
		
			// A press while no scene is saved does nothing.
			if(PlayerPrefs.GetString("CW4_scene")!= string.Empty){
			PlayerPrefs.SetFloat("CW4_again",1);
			PlayerPrefs.SetFloat("CW4_now_loading",1);
			Application.LoadLevel(PlayerPrefs.GetString("CW4_scene"));
			show=1;
			}
		
		
		}
	
	
	if( PlayerPrefs.GetString("CW4_scene")== string.Empty){
		pgs.alpha=0.5f;
		pgs.ImageSettings.button=false;
		}
		else{
		pgs.alpha=1.0f;
		pgs.ImageSettings.button=true;
		
		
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
