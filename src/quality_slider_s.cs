/*
 * A texture-quality slider: value 0–1 maps to five named levels shown on the opt_quality_text
 * label and saved as CW4_quality_value, and the level is passed to QualitySettings when the mouse
 * button is released. Layout, dragging and the value round trip follow the other sliders, except
 * that the knob moves only horizontally.
 */
using UnityEngine;

public class quality_slider_s : MonoBehaviour
{
	public bool vertical = false;
	
	public Texture2D slide_back_horizontal;
	public Texture2D slide_back_vertical;
	public Texture2D slide_button;
	
	public float x_koeff;
	public float y_koeff;
	public float width_koeff;
	public float height_koeff;
	
	private float x;
	private float y;
	private float width;
	private float height;
	
	private float button_x;
	private float button_y;
	private float button_width;
	private float button_height;

	public float value;
	private int me_enabled; //движение слайдера запущено

	private float mouse_x;
	private float mouse_y;
	private float min_x;
	private float max_x;
	private float min_y;
	private float max_y;
	
	public GUIStyle font;
	private float font_size;
	
	public GameObject sound_change;
	private GameObject my_sound_change;
	
	private int rel;
	private int step;
	
	private string language;
	
	private float rot;

	private pgs pgs;

	void  Start ()
	{
		value = PlayerPrefs.GetFloat("CW4_quality_value");
		font_size = 1000;
		language = PlayerPrefs.GetString("language");
		// This needs an object named opt_quality_text that carries pgs; its text is rewritten
		// every frame.
		pgs = GameObject.Find("opt_quality_text").GetComponent<pgs>();
	}
	
	void  FixedUpdate ()
	{
		rot++;
	}
	
	void  Update ()
	{
		// The level is ceil(value*4): 0 gives 0 (TRASH), 0.01–0.25 give 1, 0.26 gives 2 and 1
		// gives 4; it uses value as it stood before this frame's drag.
		float qual = Mathf.Ceil(value*4);

		string qual_name = string.Empty;
		if (qual == 0)
			qual_name = "TRASH";
		if (qual == 1)
			qual_name = "LOW";
		if (qual == 2)
			qual_name = "MIDDLE";
		if (qual == 3)
			qual_name = "GOOD";
		if (qual == 4)
			qual_name = "MAX";

		pgs.TextSettings.one_string = "Textures: "+qual_name;


		if (step<10)
			step++;
		PlayerPrefs.SetFloat("CW4_quality_value",value);
		
		x = Screen.width*x_koeff;
		y = Screen.height*y_koeff;
		width = Screen.width*width_koeff;
		height = Screen.height*height_koeff;
		
		button_width = width*0.13f;
		button_height = button_width;

		button_y = y+height/2f-button_height/2f;
		
		min_x = x+width/11;
		max_x = x+width-width/11f;
		
		button_x = min_x + (max_x-button_width - min_x)*value;
		
		//Если кнопка мыши нажата, то проверяется начата ли работа со слайдером
		if (Input.mousePosition.x > min_x)
			if (Input.mousePosition.x < max_x)
				if (Screen.height - Input.mousePosition.y > y+height/3)
					if (Screen.height - Input.mousePosition.y < y+height/1.7f&&Input.GetMouseButtonDown(0)) {
						me_enabled = 1;
					}
		
		//Если началась работа со слайдером, движение ползунка привязывается к курсору
		if (me_enabled==1) {
			// The knob is centred on the cursor, and its left edge is clamped between min_x and
			// max_x minus its width.
			mouse_x = Input.mousePosition.x-button_width/2;
				
			if (mouse_x<min_x) {
				mouse_x = min_x;
			}
			if (mouse_x>max_x-button_width) {
				mouse_x = max_x-button_width;
			}
			button_x = mouse_x;
		}
		
		//если кнопка мыши была отпущена, то работа со слайдером заканчивается
		if (Input.GetMouseButtonUp(0)) {
			// Any left-button release applies the level, even when no drag started on this slider.
			me_enabled = 0;
			QualitySettings.SetQualityLevel((int)qual);
		}
		string str;
		//Определяется текущее состояние слайдера
		if (!vertical) {		
			str = ((button_x-min_x)/(max_x-button_width - min_x)).ToString("#.##");
		} 
		else {
			str = ((button_y - min_y)/(max_y-button_height - min_y)).ToString("#.##");
		}
		if (str==string.Empty)
			str = "0";
		// The value is rounded to two decimals; zero formats as an empty string, hence the
		// fallback to 0.
		value = float.Parse(str);
		
		rot+=0.5f;
	}
	//для вывода текстуры слайдера
	void  OnGUI ()
	{
		//рисуется основа слайдера
		GUI.depth = -1100;
		
		if (!vertical)
			GUI.DrawTexture(new Rect(x, y, width, height), slide_back_vertical);
		else 
			GUI.DrawTexture(new Rect(x, y, width, height), slide_back_horizontal);
		
		GUIUtility.RotateAroundPivot(rot,new Vector2(button_x+button_width/2,button_y+button_height/2)); 
		//рисуется кнопка слайдера
		GUI.DrawTexture(new Rect(button_x, button_y, button_width, button_height), slide_button);
	}
}
