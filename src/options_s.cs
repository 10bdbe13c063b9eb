/*
 * Dims the whole screen with the black texture at 80% opacity; depth 1000 draws it beneath GUI
 * drawn at lower depths.
 */
using UnityEngine;

public class options_s : MonoBehaviour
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
