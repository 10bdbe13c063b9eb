/*
 * On press, restores normal time scale, which persists across scene loads, and loads
 * chapter_select.
 */
using UnityEngine;

public class game_over_quit_s : MonoBehaviour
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
