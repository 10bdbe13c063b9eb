/*
 * Plays the title sound parented to this object at Start. On the 700th physics step, set_y moves
 * the object to y 10.06 and keeps x and z.
 */
using UnityEngine;

public class title_s : MonoBehaviour {
	
	GameObject sound_controller;
	sound_controller_s sound_controller_s;
	
	int rel = 0;
	
	// Use this for initialization
	void Start () 
	{
		sound_controller = GameObject.Find("sound_controller");
		sound_controller_s = sound_controller.GetComponent <sound_controller_s>();
		
		
		
		GameObject title_sound = sound_controller_s.sound_play ("sound_title",transform.position);
		title_sound.transform.parent = transform;
	}
	
	void FixedUpdate () 
	{
		rel++;
		if (rel == 700)
		{
			set_y ();
		}
	}

	void set_y ()
	{
		transform.position = new Vector3 (transform.position.x,10.06f,transform.position.z);
	}
}
