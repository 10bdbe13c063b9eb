/*
 * On press, applies the fullscreen resolution chosen by the stored CW4_screen_value. It then
 * replaces its parent menu with the pause menu in game scenes, or with the base menu in the menu
 * scene.
 */
using UnityEngine;

public class opt_back_s : MonoBehaviour
{
	private pgs pgs;

	public Vector2[] scr_text = new Vector2[13];

	public GameObject pause_set;
	public GameObject base_menu;
	
	void  Start ()
	{
		pgs = GetComponent<pgs>();

		scr_text[0] = new Vector2(800,600);
		scr_text[1] = new Vector2(1024,768);
		scr_text[2] = new Vector2(1152,864);
		scr_text[3] = new Vector2(1280,720);
		scr_text[4] = new Vector2(1280,768);
		scr_text[5] = new Vector2(1280,800);
		scr_text[6] = new Vector2(1360,768);
		scr_text[7] = new Vector2(1366,768);
		scr_text[8] = new Vector2(1600,900);
		scr_text[9] = new Vector2(1920,1080);
		scr_text[10] = new Vector2(1920,1200);
		scr_text[11] = new Vector2(2048,1152);
		scr_text[12] = new Vector2(2560,1440);
	}
	
	void  Update ()
	{
		if (pgs.pressed) {

			// The 0–1 value picks one of 13 entries through ceil(value*12): 0.5 gives 6 (1360 x
			// 768) and 0.51 gives 7 (1366 x 768).
			float scr_index = PlayerPrefs.GetFloat("CW4_screen_value")*12;
			scr_index = Mathf.Ceil(scr_index);

			print (scr_text[(int)scr_index].x+" x "+scr_text[(int)scr_index].y);
			Screen.SetResolution((int)(Mathf.Ceil(scr_text[(int)scr_index].x)), (int)(Mathf.Ceil(scr_text[(int)scr_index].y)), true);
			
			// Destroy takes effect at the end of the frame, so the instantiation below still runs.
			Destroy(gameObject.transform.parent.gameObject);
			if (Application.loadedLevelName != "menu")
				Instantiate(pause_set,Vector3.zero,gameObject.transform.rotation);
			else
				Instantiate(base_menu,Vector3.zero,gameObject.transform.rotation);
		}
	}
}
