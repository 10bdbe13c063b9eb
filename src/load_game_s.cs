/*
 * On press or middle click, loads the scene stored in CW4_scene with both load flags set, and
 * skips the load when no scene name is stored.
 */
using UnityEngine;

public class load_game_s : MonoBehaviour
{
	private pgs pgs;
	
	void  Start ()
	{
		pgs = GetComponent<pgs>();
	}
	
	void  Update ()
	{
		if (pgs.pressed||Input.GetMouseButtonDown(2)) {
			if (PlayerPrefs.GetString("CW4_scene")!=string.Empty)
			{
				PlayerPrefs.SetFloat("CW4_again",1);
				PlayerPrefs.SetFloat("CW4_now_loading",1);
				Application.LoadLevel(PlayerPrefs.GetString("CW4_scene"));
			}
		}
	}
}
