/*
 * Draws the black texture over the full screen at 80% opacity, behind GUI drawn at lower depth.
 */
using UnityEngine;

public class pause_set_s : MonoBehaviour
{
	public Texture2D black;

	void  Start ()
	{
		
	}
	
	void  FixedUpdate ()
	{
		
	}
	
	void  OnGUI ()
	{
		GUI.depth = 1000;
		
		GUI.color = new Color(1,1,1,0.8f);
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),black);
	}
}
