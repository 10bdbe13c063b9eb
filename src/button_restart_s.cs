/*
 * On press, sets the CW4_now_loading and CW4_again flags and reloads the scene named by CW4_scene.
 */
using UnityEngine;

public class button_restart_s : MonoBehaviour
{
	private pgs pgs;
	
	void  Start ()
	{
		pgs = GetComponent<pgs>();
	}
	
	void  Update ()
	{
		if (pgs.pressed) {
			PlayerPrefs.SetFloat("CW4_now_loading",1);
			PlayerPrefs.SetFloat("CW4_again",1);
			Application.LoadLevel(PlayerPrefs.GetString("CW4_scene"));
		}
	}
}
