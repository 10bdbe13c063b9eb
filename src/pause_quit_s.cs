/*
 * On press, resets time scale to 1 and loads chapter_select.
 */
using UnityEngine;

public class pause_quit_s : MonoBehaviour
{
	private pgs pgs;
	
	void  Start ()
	{
		pgs = GetComponent<pgs>();
	}
	
	void  Update ()
	{
		if (pgs.pressed) {
			Time.timeScale = 1;
			Application.LoadLevel("chapter_select");
		}
	}
}
