/*
 * Darkens the whole screen behind the difficulty menu by drawing black at 70% opacity with GUI
 * depth 2000.
 */
using UnityEngine;

public class diff_select_s : MonoBehaviour
{

public Texture2D black;


	void Start ()
	{
	
	}
	
	void FixedUpdate ()
	{
	
		
	
	
	}
	
	void OnGUI ()
	{
	
	
		GUI.depth = 2000;
		GUI.color = new Color(1,1,1,0.7f);
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),black);
	
	
	}
}
