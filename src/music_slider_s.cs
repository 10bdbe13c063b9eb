/*
 * A drag-and-draw slider like the mouse and quality sliders, bound to music volume: each frame it
 * pushes value into the music_controller object's max_volume, curr_volume and AudioSource volume
 * and saves it as CW4_mus_value. Update then lays out the track, moves the knob from value or from
 * the cursor, and rebuilds value from the knob.
 */
using UnityEngine;

public class music_slider_s : MonoBehaviour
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

	private music_controller_s music_controller_s;

	void  Start ()
	{
		value = PlayerPrefs.GetFloat("CW4_mus_value");
		font_size = 1000;
		language = PlayerPrefs.GetString("language");
		// This needs an object named music_controller that carries music_controller_s; if Find
		// returns null, this line throws.
		music_controller_s = GameObject.Find("music_controller").GetComponent<music_controller_s>();
	}
	
	void  FixedUpdate ()
	{
		rot++;
	}
	
	void  Update ()
	{
		if (step<10)
			step++;

		// The volume set here is the value from the end of the previous frame, so a drag reaches
		// the audio one frame late.
		music_controller_s.max_volume = value;
		music_controller_s.curr_volume = value;
		music_controller_s.my_audio.volume = value;

		PlayerPrefs.SetFloat("CW4_mus_value",value);
		
		x = Screen.width*x_koeff;
		y = Screen.height*y_koeff;
		width = Screen.width*width_koeff;
		height = Screen.height*height_koeff;
		
		button_width = width*0.13f;
		button_height = button_width;

		button_y = y+height/2f-button_height/2f;
		
		min_x = x+width/11;
		max_x = x+width-width/11f;
		
		// For example, a track from 145.5 to 554.5 with a 65-pixel knob and value 0.5 puts the
		// knob's left edge about 172 pixels right of min_x.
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
			rel++;
			// On every tenth frame of a drag, my_sound_change is scheduled for destruction two
			// seconds later.
			if (rel == 10)
			{
				rel = 0;
				Destroy (my_sound_change,2f);
			}
			if (!vertical) {
				// The knob is centred on the cursor, and its left edge is clamped between min_x
				// and max_x minus the knob width.
				mouse_x = Input.mousePosition.x-button_width/2;
				
				if (mouse_x<min_x) {
					mouse_x = min_x;
				}
				if (mouse_x>max_x-button_width) {
					mouse_x = max_x-button_width;
				}
				button_x = mouse_x;
			} 
		    else {
				
				mouse_y = Screen.height - Input.mousePosition.y-button_height/2;
				
				if (mouse_y<min_y) {
					mouse_y = min_y;
				}
				if (mouse_y>max_y-button_height) {
					mouse_y = max_y-button_height;
				}
				button_y = mouse_y;
			}
		}
		
		//если кнопка мыши была отпущена, то работа со слайдером заканчивается
		if (Input.GetMouseButtonUp(0)) {
			me_enabled = 0;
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
		// Value keeps two-decimal precision, so volume moves in steps of 0.01.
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
		GUI.DrawTexture(new Rect(button_x, button_y, button_width, button_height), slide_button, ScaleMode.StretchToFill);
	}
}
