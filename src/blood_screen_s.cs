/*
 * Drives the player's damage feedback from gg_s.hp. When hp drops below the remembered pre_hp, it
 * triggers a full-screen blood_hit flash with a random tilt, a camera quake and kick, and a red
 * flash of gg_light. At 30 hp or less, a pulsing two-texture blood overlay stays on and the light
 * drifts toward red. FixedUpdate computes every value, OnGUI only draws, and hp_scaler is scaled
 * vertically as an hp bar.
 */
using UnityEngine;

public class blood_screen_s : MonoBehaviour
{

	public 	Texture2D blood1;
	public 	Texture2D blood2;

	
	private float x1;
	private float y1;
	private float width1;
	private float height1;



	private float x2;
	private float y2;
	private float width2;
	private float height2;
	
	
	private float x3;
	private float y3;
	private float width3;
	private float height3;
	
	
	private float scale;
	private Light gg_light;
	
	private float angle=0;
	private float alpha;
	private gg_s gg_s;
		private float alpha2;
	
	
	public Texture2D blood_hit;
	
	private float pre_hp;
	private float scale2;
	private float rot;
	
	private float red_color;
	
	
	private GameObject hp_scaler;
	
	
	void Start ()
	{
	scale=0;
		gg_light=GameObject.Find("gg_light").GetComponent<Light>();
		gg_s=GameObject.Find("gg").GetComponent<gg_s>();

		
		// Starts at 100, so the first hp value below 100 counts as a hit.
		pre_hp=100;
		hp_scaler=GameObject.Find("hp_scaler");
	}
	
	void FixedUpdate ()
	{
	
	
	
	
			x1=-Screen.width*0.1f;
			y1=-Screen.height*0.1f;
			width1=Screen.width*0.8f;
			height1=Screen.height*0.7f;
			
			
			x2=Screen.width-Screen.width*0.5f;
			y2=Screen.height-Screen.height*0.6f;
			width2=Screen.width*0.6f;
			height2=Screen.height*0.65f;
			
			
			scale=Screen.height/1000;
	
			angle+=0.014f;

			scale=1+Mathf.Cos(angle)*0.05f;
			
			alpha=0.4f+Mathf.Cos(angle)*0.2f;
			
			
			// Only drops are tracked: pre_hp follows hp downward, so healing does not raise the
			// baseline unless set_pre_hp is called.
			if(pre_hp>gg_s.hp){
			pre_hp=gg_s.hp;
			alpha2=0.5f;
			scale2=1.6f;
			// Random tilt between -30 and 30 degrees.
			rot=-30+Random.value*60;
			
			
			gg_s.camera_quake(0.5f);
			
			// Kicks the view by 7 to 21 degrees on each axis.
			gg_s.rot_x-=7+Random.value*14;
			gg_s.rot_y-=7+Random.value*14;
			gg_light.color=new Color(1,0,0);
			gg_light.intensity=5;
			
			}
			
			if(alpha2>0){
			// At 0.015 per step, a 0.5 flash fades out in about 34 fixed steps.
			alpha2-=0.015f;
			
			if(alpha2>0.4 && scale2<1.3f){
			scale2+=0.2f;
			}
			
			
			
			}
	
	
			// Overrides the cosine alpha computed above, so the low-hp overlay is either fully on
			// or fully off.
			if(gg_s.hp>30){
			gg_light.color=Color.Lerp(gg_light.color,Color.white,0.1f);
			 alpha=0;
			 
			 }
			 else{
			 gg_light.color=Color.Lerp(gg_light.color,Color.red,0.1f);
			 alpha=1;
			 }
			// Decays the intensity of 5 set on a hit by 0.1 per step until it is no longer above
			// 2.
			if(gg_light.intensity>2){
			gg_light.intensity-=0.1f;
			}
			
			
			//HP
			
			float a=gg_s.hp;
			
			if(a>100){
			a=100;
			}
			
			if(a<0){
			a=0;
			}
			
			// Clamped hp maps to a scale of 0 to 1; for example, hp 45 gives a bar at 0.45 height
			// and hp 130 gives 1.
			a*=0.01f;
			
			
			hp_scaler.transform.localScale=new Vector3(1,a,1);
	
	}
	
	
	
	void OnGUI ()
	{
	
	
	if(alpha2>0){
	
	GUIUtility.ScaleAroundPivot(new Vector2(scale2,scale2), new Vector2(Screen.width/2, Screen.height/2));
	GUIUtility.RotateAroundPivot (rot, new Vector2(Screen.width/2, Screen.height/2));
	GUI.color=new Color(1,1,1,alpha2);
	GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),blood_hit);

	}
	
	
	
	// Clears the scale and rotation applied for the hit flash, so the low-hp overlay is not tilted
	// by it.
	GUI.matrix = Matrix4x4.identity;
	
	if(alpha>0){
	
	// scale swings between 0.95 and 1.05 with the cosine, giving a slow pulse around the screen
	// centre.
	GUIUtility.ScaleAroundPivot(new Vector2(scale,scale), new Vector2(Screen.width/2, Screen.height/2));
			GUI.color=new Color(1,1,1,0.3f*alpha);
			GUI.DrawTexture(new Rect(x1,y1,width1,height1),blood1);
			
			
			GUI.color=new Color(1,1,1,0.7f*alpha);
			GUI.DrawTexture(new Rect(x2,y2,width2,height2),blood2);
	
	
	}
	}
	
	/// <summary>
	/// Overwrites the damage baseline that FixedUpdate compares hp against.
	/// </summary>
	void set_pre_hp(float value){
	pre_hp=value;
	}
}
