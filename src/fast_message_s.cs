/*
 * Shows the text given to set_text on every physics step, and once the step counter exceeds time
 * (100 by default) calls anim_destroy(4) on every step after that.
 */
using UnityEngine;

public class fast_message_s : MonoBehaviour
{
	private string text;
	private float time = 100f;
	private int rel;
	private pgs pgs;
	
	void  Start ()
	{
		pgs = GetComponent<pgs>();
	}
	
	void  FixedUpdate ()
	{
		pgs.TextSettings.one_string = text;
		rel++;
		if (rel > time)
			pgs.anim_destroy(4);
	}
	
	void set_text(string value)
	{
		text = value;
	}
	
	void set_time (int value)
	{
		time = value;
	}
}
