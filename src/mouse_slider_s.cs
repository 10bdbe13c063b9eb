/*
 * Draws a draggable slider with immediate-mode GUI and keeps its 0–1 position in the
 * CW4_mouse_value preference. Each Update lays out the track from the screen size, places the knob
 * from value, lets a press on the track start a drag, and then derives value back from the knob;
 * OnGUI draws that layout.
 */
using UnityEngine;

public class mouse_slider_s : MonoBehaviour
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
	
	void  Start ()
	{
		value = PlayerPrefs.GetFloat("CW4_mouse_value");
		font_size = 1000;
		language = PlayerPrefs.GetString("language");
	}
	
	void  FixedUpdate ()
	{
		rot++;	
	}
	
	void  Update ()
	{
		if (step<10)
			step++;
		// This saves before the recalculation below, so the stored number is the value computed at
		// the end of the previous frame.
		PlayerPrefs.SetFloat("CW4_mouse_value",value);
		
		x = Screen.width*x_koeff;
		y = Screen.height*y_koeff;
		width = Screen.width*width_koeff;
		height = Screen.height*height_koeff;
		
		button_width = width*0.13f;
		button_height = button_width;
		
		button_y = y+height/2f-button_height/2f;
		
		// The track keeps a margin of width/11 on each side: with width 500 and button_width 65,
		// min_x is about 145.5, max_x is about 554.5 and the knob travels about 344 pixels.
		min_x = x+width/11;
		max_x = x+width-width/11f;
		
		button_x = min_x + (max_x-button_width - min_x)*value;
		
		//Если кнопка мыши нажата, то проверяется начата ли работа со слайдером
		if (Input.mousePosition.x > min_x)
			if (Input.mousePosition.x < max_x)
				if (Screen.height - Input.mousePosition.y > y+height/3)
					if (Screen.height - Input.mousePosition.y < y+height/1.7f&&Input.GetMouseButtonDown(0)) {
						// A drag starts only on the frame the left button goes down inside the
						// middle band of the track; y is flipped because Input.mousePosition
						// counts from the bottom and GUI counts from the top.
						me_enabled = 1;
					}
		
		//Если началась работа со слайдером, движение ползунка привязывается к курсору
		if (me_enabled==1) {
			rel++;
			if (rel == 10)
			{
				rel = 0;
			}
			
			// While dragging, gg is sent update_sens every frame if it exists.
			GameObject g = GameObject.Find("gg");
			if (g != null)
				g.SendMessage("update_sens");
			if (!vertical) {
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
				
				// Vertical mode has no track: min_y and max_y are never assigned, so sliders are
				// horizontal by default.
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
			// Releasing the button anywhere ends the drag.
			me_enabled = 0;
		}
		
		string str;
		//Определяется текущее состояние слайдера
		if (!vertical) {		
			// The format rounds to two decimals, so 0.456 gives .46; zero formats as an empty
			// string, which the next check turns into 0.
			str = ((button_x-min_x)/(max_x-button_width - min_x)).ToString("#.##");
		} 
		else {
			str = ((button_y - min_y)/(max_y-button_height - min_y)).ToString("#.##");
		}
		if (str==string.Empty)
			str = "0";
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
