/*
 * During Awake, writes first-launch defaults to PlayerPrefs. It then applies the stored quality
 * level and a fullscreen resolution picked from scr_text. Holding F4, H and G together deletes all
 * prefs and loads the menu scene.
 */
using UnityEngine;

public class start_variable_s : MonoBehaviour 
{
	public Vector2[] scr_text = new Vector2[13];
	
	void Awake()
	{
		scr_text [0] = new Vector2(800, 600);
		scr_text [1] = new Vector2(1024, 768);
		scr_text [2] = new Vector2(1152, 864);
		scr_text [3] = new Vector2(1280, 720);
		scr_text [4] = new Vector2(1280, 768);
		scr_text [5] = new Vector2(1280, 800);
		scr_text [6] = new Vector2(1360, 768);
		scr_text [7] = new Vector2(1366, 768);
		scr_text [8] = new Vector2(1600, 900);
		scr_text [9] = new Vector2(1920, 1080);
		scr_text [10] = new Vector2(1920, 1200);
		scr_text [11] = new Vector2(2048, 1152);
		scr_text [12] = new Vector2(2560, 1440);
		
		
		// An empty CW4_second_launch value marks the first launch, so the defaults are written
		// only once.
		if (PlayerPrefs.GetString ("CW4_second_launch") == string.Empty)
		{
			PlayerPrefs.SetString ("CW4_second_launch", "1");
			PlayerPrefs.SetFloat ("CW4_snd_value", 0.7f);
			PlayerPrefs.SetFloat ("CW4_mus_value", 0.7f);
			PlayerPrefs.SetFloat ("CW4_mouse_value", 0.25f);
			PlayerPrefs.SetFloat ("CW4_quality_value", 1.0f);
			PlayerPrefs.SetFloat ("shadow_mode", 2.0f);
			PlayerPrefs.SetFloat ("post_mode", 2.0f);
			PlayerPrefs.SetFloat ("CW4_screen_value", 0.25f);
		}
		
		float q;
		// The quality value in 0..1 maps to level 0..4; the default 1.0 gives level 4.
		q = PlayerPrefs.GetFloat ("CW4_quality_value") * 4;
		QualitySettings.SetQualityLevel ((int)q);
		
		float w;
		w = PlayerPrefs.GetFloat ("CW4_screen_value");
		// The screen value in 0..1 is scaled to an index 0..12 and rounded up. The default 0.25
		// gives Ceil(3)=3, which is 1280 x 720.
		w = Mathf.Ceil (w * 12);
		print (scr_text [(int)w].x + " x " + scr_text [(int)w].y);
		Screen.SetResolution ((int)Mathf.Ceil (scr_text [(int)w].x), (int)Mathf.Ceil (scr_text [(int)w].y), true);
	}
	
	void Update()
	{
		if (Input.GetKey(KeyCode.F4) && (Input.GetKey("h"))  && (Input.GetKey("g")) )
		{
			PlayerPrefs.DeleteAll();
			Application.LoadLevel ("menu");
		}
	}
}
