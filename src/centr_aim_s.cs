/*
 * Draws the aim texture centred on screen as a square one tenth of the screen height. Size and
 * position are recomputed every fixed step, so resolution changes are followed.
 */
using UnityEngine;

public class centr_aim_s : MonoBehaviour
{


public Texture2D aim;


private float scale;
private float x;
private float y;


private float width;
private float height;

void Start ()
	{
	
	
	
	}
	
	void FixedUpdate ()
	{
		width=Screen.height*0.1f;
		height=width;
		
		x=Screen.width/2-width/2;
		y=Screen.height/2-height/2;
	
	}
	
	void OnGUI ()
	{
	
	GUI.depth = 2000;
	GUI.DrawTexture(new Rect(x,y,width,height),aim);
	
	
	
	}
	
	
	
	
}
