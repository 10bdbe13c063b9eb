/*
 * Draws a screen-anchored image with optional text through IMGUI, optionally acting as a clickable
 * button, and animates its appearance and removal. Each Update, z_button_process recomputes pixel
 * size and position from reference settings scaled to an 800-pixel-high screen, hit-tests the
 * mouse, fires press, rebuilds the text and, on its first run, restores the layout from
 * save_string; in the Windows editor it also lets the mouse move or resize the image and writes
 * the layout back into save_string. z_process_anim, run from FixedUpdate or from Update while time
 * is paused, steps the intro effects and the exit started by anim_destroy. OnGUI and press wait
 * until that animation has counted draw up to 5.
 */
using UnityEngine;

public class pgs : MonoBehaviour
{
 /// <summary>
 /// Loop index shared by the text-building loop and the parser in z_load_from_string; they run one
 /// after the other, never nested.
 /// </summary>
 private int cycle;

 [HideInInspector]
 public bool cell_mode;
 [HideInInspector]
 public bool work_by_up;
 [HideInInspector]
 public Texture2D button_image;
 
 [HideInInspector]
 public GUIStyle font_shadow;
 [HideInInspector]
 public GUIStyle font_base;

 [HideInInspector]
 public float scale = 1;
 private bool x_to_centr = true;

 private float coord_x;
 private float coord_y;
 private float x;
 [HideInInspector]
 public float y;
 private float width;
 private float height;
 private float base_x;
 private float base_y;
 /// <summary>
 /// Anchor seen on the previous frame; a difference triggers the offset reset. Its default is
 /// UpperLeft, so a first frame with another anchor resets the offset, which a loaded layout then
 /// overwrites.
 /// </summary>
 private TextAnchor pre_screen_side;
 private float half_width;
 private float half_height;
 /// <summary>
 /// Set during an editor drag so the next frame enters the hover branch even after the cursor has
 /// left the old rectangle, letting the drag continue.
 /// </summary>
 private bool resize;

 private float mouse_x;  
 private float mouse_y; 
 /// <summary>
 /// Pixels per reference unit, Screen.height / 800; for example 1.35 on a 1080-pixel-high screen.
 /// </summary>
 private float abs_size;
 private bool x_to_left;
 private bool x_to_right;
 private bool y_to_centr;
 private bool y_to_top;
 private bool y_to_bottom;
 public ImageSetting ImageSettings = new ImageSetting();
 [System.Serializable]
 public struct ImageSetting{
  public Texture2D image1;
	public Texture2D image2;
	public Texture2D image3;

	public Vector2 base_size;
	public Vector2 offset;
	public TextAnchor screen_side;
	/// <summary>
	/// Also delays the intro by 7 animation ticks per row and blocks editor dragging when nonzero.
	/// </summary>
	public int vertical_number;
	public int horizontal_number;
	public bool button;
	/// <summary>
	/// Fraction of the half extents that counts as a hit: 1 makes the whole rectangle clickable,
	/// 0.5 only its central half in that axis.
	/// </summary>
	public Vector2 mask_size;
	/// <summary>
	/// Multiplies size by (screen width / height) * 0.55, about 0.98 at 16:9 and 0.73 at 4:3;
	/// centered and bottom offsets use the same factor.
	/// </summary>
	public bool scale_4x3;
	public bool upper_layer;
 }

 public TextSetting TextSettings = new TextSetting();
 [System.Serializable]
 public struct TextSetting{
   public string one_string;
   public string[] text;
   public Font font;
   public Color color_text;
   public Color color_shadow_text;
   public int size_text;
   public TextAnchor text_alignment;
   public Vector2 text_offset;
   public Vector2 shadow_offset;
 }

 /// <summary>
 /// Reference screen height for text: OnGUI scales labels by Screen.height / 800, so size_text is
 /// in 800-pixel units.
 /// </summary>
 private float font_size = 800;
 /// <summary>
 /// Pivot for the text scaling, placed on the image rectangle at the point matching text_alignment.
 /// </summary>
 private Vector2 coord_for_scale;

 private string textline;

 private int one_load;
 private float angle2;
 private float angle3;
 [HideInInspector]
 public float alpha;
 /// <summary>
 /// Pixel displacement for the slide-in; set by the move effect at load time and shrunk by a tenth
 /// each animation tick.
 /// </summary>
 private Vector2 first_offset;
 private Vector2 first_offset_cache;

  
 /// <summary>
 /// Room for 30 fields of save_string; the loader reads 27 of them.
 /// </summary>
 private string[] loaded_string = new string[30];

 /// <summary>
 /// Animation tick counter; the intro begins once it reaches 7 * vertical_number, and
 /// z_load_from_string may preset it.
 /// </summary>
 private int step = 0;
 [HideInInspector]
 public int draw = 0;
 private int is_pressed;
 [HideInInspector]
 public int  was_pressed;
 private string new_text_line;
 /// <summary>
 /// Intro spin in degrees, decaying by a seventh per tick; set to 0 when the rotate effect is off.
 /// </summary>
 private float angle_eff = 1000;
 /// <summary>
 /// Intro zoom, decaying from 2 toward 1 by a thirtieth per tick; set to 1 when the scale effect is
 /// off.
 /// </summary>
 private float scale_eff = 2;
  
 public StartEffects StartEffect = new StartEffects();
 [System.Serializable]
 public struct StartEffects{
   public bool rotate_effect;
   public bool scale_effect;
   public bool alpha_effect;
   public bool move_effect;
   public bool twitching_effect;  
   public bool start_by_offset;
 }

 /// <summary>
 /// Layout as '*'-separated fields, rebuilt every frame in the Windows editor and read once on the
 /// first Update when not empty.
 /// </summary>
 public string save_string;
 /// <summary>
 /// Assigned to GUI.depth before drawing; lower depths are drawn on top of higher ones.
 /// </summary>
 public int depth =-1000;

 private int c_index = -1;

 /// <summary>
 /// text_rel counts calls between pivot refreshes; step2 counts the first 100 frames, during which
 /// the pivot is refreshed every frame.
 /// </summary>
 private int text_rel;
 private int step2;

 /// <summary>
 /// 0 while live; any other value, set by anim_destroy, fades the object out and destroys it, and 2
 /// to 5 also slide it.
 /// </summary>
 private int alpha_destroy;
 private int move_destroy;
 /// <summary>
 /// Displacement built up by the exit slide, 20 pixels per tick.
 /// </summary>
 private Vector2 end_offset;
 [HideInInspector]
 public bool pressed;
 [HideInInspector]
 public float rotate;
 [HideInInspector]
 public int hide;
 [HideInInspector]
 public int start_anim;
 
 private float koeff4x3;
 private float scr_w;
 private float scr_h;

 private string no_color_line;

 /// <summary>
 /// Runs before Start: white tint, nothing drawn and fully transparent until the intro raises draw
 /// and alpha.
 /// </summary>
 void Awake()
 {
  r = 1;
  g = 1;
  b = 1;
  draw = 0;
  alpha = 0;
  start_anim = 0;
 }

/// <summary>
/// Tint channels used with alpha for GUI.color in OnGUI.
/// </summary>
[HideInInspector]
public float r;
[HideInInspector]
public float g;
[HideInInspector]
public float b;

 //==========================================================================================================
 void Start ()
  {
  // Every field reset here is part of save_string, so a non-empty save_string restores them on the
  // first Update; z_init then replaces base_size again with 300 by 100.
  ImageSettings.base_size = new Vector2(200, 200);
  ImageSettings.screen_side = TextAnchor.MiddleCenter;
  ImageSettings.mask_size = new Vector2(1,1);

  TextSettings.color_text = new Color(1,1,1,1);
  TextSettings.color_shadow_text = new Color(0,0,0,1);
  TextSettings.size_text = 25;
  TextSettings.text_alignment = TextAnchor.MiddleCenter;
  TextSettings.shadow_offset = new Vector2(2, 2);

  z_init();   
  }

//==========================================================================================================
 void press()
  {
   // Called only from z_button_process, and only once draw has reached 5.
   pressed = true;
  }

 //==========================================================================================================
 void Update ()
  {
  // Cleared before the hit test, so pressed is true only between the Update that saw the click and
  // the next one.
  pressed = false;   
  z_button_process(); 
 
  }
//===================================================================
void FixedUpdate()
 {
  // The animation advances per physics step, so its speed follows the fixed timestep rather than
  // the frame rate.
  z_process_anim();
 }
//==========================================================================================================
 void z_button_process()
 {
  // Size and position are computed first because the hit test, editor drag, first-frame load and
  // text pivot all read them; the anchor flags are rebuilt every frame.
  x_to_centr = false;
  x_to_left = false;
  x_to_right = false;
  y_to_centr = false;
  y_to_top = false;
  y_to_bottom = false;
  
  // With a 1080-pixel-high screen and base_size 200 by 200, abs_size is 1.35 and the image is 270
  // by 270 pixels.
  abs_size = Screen.height / 800f;
  width = ImageSettings.base_size.x * abs_size;
  height = ImageSettings.base_size.y * abs_size;

   if (ImageSettings.scale_4x3 == true)
    {
     scr_w = Screen.width;
     scr_h = Screen.height;
     // For 1920 by 1080, koeff4x3 is 1.778 * 0.55, about 0.978.
     koeff4x3 = (scr_w/scr_h)*0.55f;
     width *= koeff4x3;
     height *= koeff4x3;
    }

  half_width = width * 0.5f;
  half_height = height * 0.5f;
   
   // On an anchor change, offset is reset so the image lies on screen: right anchors move it left
   // by one width, bottom anchors up by one height, both divided back into reference units.
   if (pre_screen_side != ImageSettings.screen_side)
    {
     ImageSettings.offset = Vector2.zero;
     pre_screen_side = ImageSettings.screen_side;
    if (pre_screen_side == TextAnchor.LowerRight){ImageSettings.offset.x -= width/abs_size; ImageSettings.offset.y -= height/abs_size;}
    if (pre_screen_side == TextAnchor.UpperRight || pre_screen_side == TextAnchor.MiddleRight){ImageSettings.offset.x -= width/abs_size;}
    if (pre_screen_side == TextAnchor.LowerLeft || pre_screen_side == TextAnchor.LowerCenter){ImageSettings.offset.y -= height/abs_size;}  
   }

   // One x flag and one y flag end up set, since these are all nine TextAnchor values.
   if (ImageSettings.screen_side == TextAnchor.MiddleCenter){y_to_centr = true;x_to_centr = true;}
   if (ImageSettings.screen_side == TextAnchor.UpperLeft){y_to_top = true;x_to_left = true;}
   if (ImageSettings.screen_side == TextAnchor.LowerRight){y_to_bottom = true;x_to_right = true;}
   if (ImageSettings.screen_side == TextAnchor.UpperCenter){y_to_top = true;x_to_centr = true;}
   if (ImageSettings.screen_side == TextAnchor.UpperRight){y_to_top = true;x_to_right = true;}
   if (ImageSettings.screen_side == TextAnchor.MiddleLeft){y_to_centr = true;x_to_left = true;}
   if (ImageSettings.screen_side == TextAnchor.MiddleRight){y_to_centr = true;x_to_right = true;}
   if (ImageSettings.screen_side == TextAnchor.LowerLeft){y_to_bottom = true;x_to_left = true;}
   if (ImageSettings.screen_side == TextAnchor.LowerCenter){y_to_bottom = true;x_to_centr = true;}
     
    // Example, 1920 by 1080, base 200 by 200, MiddleCenter, zero offset: x = 960 - 135 = 825 and y
    // = 540 - 135 = 405.
    if (x_to_centr == true)
     {
      x = Screen.width/2 - half_width;
      if (ImageSettings.scale_4x3 == true)
        {
         x += ImageSettings.offset.x * abs_size * koeff4x3;
        }
       else
        {
         x += ImageSettings.offset.x * abs_size;
        }
     }    
    // Left, right and top anchors scale the offset by abs_size only; centered and bottom anchors
    // also apply koeff4x3 when enabled.
    if (x_to_left == true)
     {
      x = 0;
      x += ImageSettings.offset.x * abs_size;
     }
    if (x_to_right == true)
     {
       // Right and bottom anchors start at the far screen edge, so their offsets are normally
       // negative, as the anchor-change reset makes them.
       x = Screen.width;
       x += ImageSettings.offset.x * abs_size;
      }     
    if (y_to_centr == true)
     {
      y = Screen.height/2 - half_height;
      if (ImageSettings.scale_4x3 == true)
        {
         y += ImageSettings.offset.y * abs_size * koeff4x3;
        }
       else
        {
         y += ImageSettings.offset.y * abs_size;
        }
      }
    if (y_to_top == true)
      {
       y = 0;
       y += ImageSettings.offset.y * abs_size;
       }
    if (y_to_bottom == true)
     {
       y = Screen.height;
       if (ImageSettings.scale_4x3 == true)
        {
         y += ImageSettings.offset.y * abs_size * koeff4x3;
        }
       else
        {
         y += ImageSettings.offset.y * abs_size;
        }
       }     
     
   // Each vertical_number step moves one full image height down, each horizontal_number step one
   // width right.
   y += height * ImageSettings.vertical_number;
   x += width * ImageSettings.horizontal_number;

  mouse_x = Input.mousePosition.x;
  // Input.mousePosition counts y from the bottom while IMGUI counts from the top, so y is flipped.
  mouse_y =  Screen.height - Input.mousePosition.y;
  
  // Distances from the image center, compared below against the masked half extents.
  coord_x = Mathf.Abs(mouse_x - (x + half_width));
  coord_y = Mathf.Abs(mouse_y - (y + half_height));
  

  
  // && binds tighter than ||, so this is inside-the-mask or resize; with width 270 and mask 0.5 a
  // hit needs the cursor within 67.5 pixels of the center horizontally.
  if ((coord_x < half_width * ImageSettings.mask_size.x) && (coord_y < half_height * ImageSettings.mask_size.y) || resize == true)
   {
    resize = false;
    // Buttons stop reacting once an exit animation has started.
    if (ImageSettings.button == true && alpha_destroy == 0)
     {
     
      scale = 1.025f;
      if (ImageSettings.image2 != null)
       {
        button_image = ImageSettings.image2;
       }

       is_pressed = 0;

       if (work_by_up == false)
        {
         if (Input.GetMouseButtonDown(0)){is_pressed = 1; was_pressed = 1;}
        }
       else
        {
         if (Input.GetMouseButtonDown(0)){was_pressed = 1;}
         if (was_pressed == 1 && Input.GetMouseButtonUp(0)){is_pressed = 1; was_pressed = 0;}
        }

      if (Input.GetMouseButton(0))
       { 
        scale = 1.05f;  
        if (ImageSettings.image3 != null){if(cell_mode == false){button_image = ImageSettings.image3;}}
       }

       // Clicks during the intro, before draw reaches 5, are ignored.
       if (is_pressed == 1 && draw == 5)
        {
        press();
        }
       


     }
    
    is_pressed = 0;
    // Editor-only layout tools: right drag moves the image and middle drag resizes it; both set
    // resize to keep the drag alive.
    if (Application.platform == RuntimePlatform.WindowsEditor)
    {
    if (Input.GetMouseButton(1) == true || Input.GetMouseButton(2) == true)
      {
       if (ImageSettings.vertical_number != 0 || ImageSettings.horizontal_number != 0){print("Edit not allowed! Used horizontal or Vertical ImageSettings.offset.");}
       else
        {
         // With scale_4x3 off, each anchor's formula puts the image center under the cursor; for
         // MiddleCenter, x becomes W/2 - half_width + (mouse_x - W/2), which is mouse_x -
         // half_width.
         if (Input.GetMouseButton(1)){scale = 1f;
                                       resize = true;
                                       
                                       if(x_to_centr == true)
                                        {
                                         ImageSettings.offset.x = (mouse_x - Screen.width/2)/abs_size;
                                        }
                                       if(x_to_left == true)
                                        {
                                         ImageSettings.offset.x = (mouse_x - half_width)/abs_size;
                                        }
                                       if(x_to_right == true)
                                        {
                                         ImageSettings.offset.x = (mouse_x - Screen.width - half_width)/abs_size;
                                        }
                                       if(y_to_centr == true)
                                        {
                                         ImageSettings.offset.y = (mouse_y - Screen.height/2)/abs_size;
                                        }
                                       if(y_to_top == true)
                                        {
                                         ImageSettings.offset.y = (mouse_y - half_height)/abs_size;
                                        }
                                       if(y_to_bottom == true)
                                        {
                                         ImageSettings.offset.y = (mouse_y - Screen.height - half_height)/abs_size;
                                        }                                          
                                      }
         if (Input.GetMouseButton(2)){scale = 1f;
                                       // Keeps the top-left corner fixed and moves the
                                       // bottom-right corner to the cursor.
                                       ImageSettings.base_size.x = (mouse_x - x)/abs_size;
                                       ImageSettings.base_size.y = (mouse_y - y)/abs_size;
                                       resize = true;
                                      }
        }
      }
    }
  } 
 else
  {
   // Leaving the image cancels a pending work_by_up press and restores the idle look.
   was_pressed = 0;
   scale = 1;
   button_image = ImageSettings.image1;
  }
 
 textline = TextSettings.one_string;
 no_color_line = TextSettings.one_string;
 
 // Each entry is appended right after one_string with a trailing newline, both to the rich line
 // and to the tag-free shadow line.
 for (cycle = 0; cycle < TextSettings.text.Length; cycle++)
  {
    textline = textline + TextSettings.text[cycle] + "\n";
    new_text_line = string.Empty;

    c_index = TextSettings.text[cycle].IndexOf("<color=");

    if (c_index > -1)
     {
      // Keeps the text between the end of the opening tag and the last closing tag.
      int c_end = TextSettings.text[cycle].IndexOf('>', c_index) + 1;
      // Example: "<color=red>Hi</color>" gives c_end 11 and the closing tag at 13, so "Hi"; text
      // outside the tags is left out of the shadow line.
      new_text_line = TextSettings.text[cycle].Substring(c_end,TextSettings.text[cycle].LastIndexOf("</color>") - c_end);
      no_color_line = no_color_line + new_text_line + "\n";
     }
    else
     {
      no_color_line = no_color_line + TextSettings.text[cycle] + "\n";
     }
      
  }
 
  // One-time setup on the first Update; the loaded size and offset take effect from the next frame
  // because this frame's layout is already computed.
  if (one_load == 0)
   {
    one_load = 1;
    
    if (save_string != string.Empty)
     {
      z_load_from_string(save_string);
     }

    // Disabled effects get their end values so the decay steps in z_process_anim change nothing.
    if (StartEffect.rotate_effect == false){angle_eff = 0f;}
    if (StartEffect.scale_effect == false){scale_eff = 1f;}
    if (StartEffect.alpha_effect == false){alpha = 1f;}

   }

   if (Application.platform == RuntimePlatform.WindowsEditor)
    {
     // Field order must match the indices read in z_load_from_string, 0 to 26; enums are written
     // by name and booleans as True or False, which the loader compares literally.
     save_string = string.Empty;
     save_string = save_string + ImageSettings.base_size.x.ToString() + "*";
     save_string = save_string + ImageSettings.base_size.y.ToString() + "*";
     save_string = save_string + ImageSettings.offset.x.ToString() + "*";
     save_string = save_string + ImageSettings.offset.y.ToString() + "*";
     save_string = save_string + ImageSettings.screen_side + "*";
     save_string = save_string + TextSettings.color_text.r + "*";
     save_string = save_string + TextSettings.color_text.g + "*";
     save_string = save_string + TextSettings.color_text.b + "*";
     save_string = save_string + TextSettings.color_text.a + "*";   
     save_string = save_string + TextSettings.size_text + "*";     
     save_string = save_string + TextSettings.text_alignment + "*";     
     save_string = save_string + TextSettings.text_offset.x + "*";     
     save_string = save_string + TextSettings.text_offset.y + "*";
     save_string = save_string + TextSettings.color_shadow_text.r + "*";
     save_string = save_string + TextSettings.color_shadow_text.g + "*";
     save_string = save_string + TextSettings.color_shadow_text.b + "*";
     save_string = save_string + TextSettings.color_shadow_text.a + "*";
     save_string = save_string + StartEffect.rotate_effect + "*";
     save_string = save_string + StartEffect.scale_effect + "*";
     save_string = save_string + StartEffect.alpha_effect + "*";
     save_string = save_string + StartEffect.move_effect + "*";
     save_string = save_string + StartEffect.twitching_effect + "*";  
     save_string = save_string + StartEffect.start_by_offset + "*";
     save_string = save_string + ImageSettings.mask_size.x + "*";
     save_string = save_string + ImageSettings.mask_size.y + "*";
     save_string = save_string + TextSettings.shadow_offset.x + "*";
     save_string = save_string + TextSettings.shadow_offset.y + "*";

     // Styles are refreshed from TextSettings every editor frame so inspector edits show at once;
     // elsewhere they are set only when save_string is loaded.
     font_base.font = TextSettings.font;
     font_base.alignment = TextSettings.text_alignment;
     font_base.normal.textColor = TextSettings.color_text;
     font_base.fontSize = TextSettings.size_text;
     font_base.contentOffset = TextSettings.text_offset;

     font_shadow.fontSize = TextSettings.size_text;
     font_shadow.font = TextSettings.font;
     font_shadow.contentOffset = new Vector2(TextSettings.text_offset.x + TextSettings.shadow_offset.x, TextSettings.text_offset.y + TextSettings.shadow_offset.y);
     font_shadow.alignment = TextSettings.text_alignment;  
     font_shadow.normal.textColor = TextSettings.color_shadow_text;
    } 
    
  // FixedUpdate does not run while Time.timeScale is 0, so the animation is stepped here instead,
  // once per frame.
  if (Time.timeScale == 0)
   {
    z_process_anim();
   }

  if (step2 < 100)
   {
    z_text_position_calc(1);
    step2 += 1;
   }
  else
   {
    z_text_position_calc(0);
   }
  }
//==========================================================================================================
void z_text_position_calc(int value)
 {
  text_rel  = text_rel + 1;
  if (text_rel == 5 || value == 1)
   {
    text_rel = 0;
    if (TextSettings.text_alignment == TextAnchor.MiddleCenter)
     {
      coord_for_scale.x = x + first_offset.x + half_width;
      coord_for_scale.y = y + first_offset.y + half_height;
     }
    if (TextSettings.text_alignment == TextAnchor.UpperLeft)
     {
      coord_for_scale.x = x + first_offset.x;
      coord_for_scale.y = y + first_offset.y;
     }
    if (TextSettings.text_alignment == TextAnchor.UpperRight)
     {
      coord_for_scale.x = x + first_offset.x + width;
      coord_for_scale.y = y + first_offset.y;
     }
    if (TextSettings.text_alignment == TextAnchor.UpperCenter)
     {
      coord_for_scale.x = x + first_offset.x + half_width;
      coord_for_scale.y = y + first_offset.y;    
     }
    if (TextSettings.text_alignment == TextAnchor.MiddleLeft)
     {
      coord_for_scale.x = x + first_offset.x;
      coord_for_scale.y = y + first_offset.y + half_height;
     }
    if (TextSettings.text_alignment == TextAnchor.MiddleRight)
     {
      coord_for_scale.x = x + first_offset.x + width;
      coord_for_scale.y = y + first_offset.y + half_height;
     }
    if (TextSettings.text_alignment == TextAnchor.LowerRight)
     {
      coord_for_scale.x = x + first_offset.x + width;
      coord_for_scale.y = y + first_offset.y + height;
     }
    if (TextSettings.text_alignment == TextAnchor.LowerLeft)
     {
      coord_for_scale.x = x + first_offset.x;
      coord_for_scale.y = y + first_offset.y + height;
     }
    if (TextSettings.text_alignment == TextAnchor.LowerCenter)
     {
      coord_for_scale.x = x + first_offset.x + half_width;
      coord_for_scale.y = y + first_offset.y + height;
     }
   }
  }
//==========================================================================================================
void z_process_anim()
 {
  // angle3 starts from rotate each tick; the twitch effect below may replace it.
  angle3 = rotate;
  step = step + 1;
  // Rows start staggered: row n waits 7n ticks, and row 0 starts on the first tick.
  if (step >= 7 * ImageSettings.vertical_number)
      {
        start_anim = 1;
        if (draw < 5){draw = draw + 1;}
        // angle_eff 1000 shrinks by 6/7 per tick and drops below 0.1 after about 60 ticks;
        // scale_eff 2 shrinks by 29/30 and falls to 1 or less after 21 ticks; alpha reaches 1
        // after about 40 ticks.
        if (angle_eff > 0.1){angle_eff = angle_eff - angle_eff / 7f;}
        if (scale_eff > 1f){scale_eff = scale_eff - scale_eff / 30f;}
        if (alpha_destroy == 0)
         {
          if (alpha < 1){alpha = alpha + 0.025f;}
         }
        else
         {
          // Each exit tick lowers alpha by 0.05 and slides 20 pixels: 2 left, 3 right, 4 up, 5
          // down, other values fade in place; from full opacity the object is destroyed after
          // about 20 ticks.
          if (alpha > 0){if (alpha_destroy == 2){end_offset.x = end_offset.x - 20;}
                         if (alpha_destroy == 3){end_offset.x = end_offset.x + 20;}
                         if (alpha_destroy == 4){end_offset.y = end_offset.y - 20;}
                         if (alpha_destroy == 5){end_offset.y = end_offset.y + 20;}
                         alpha = alpha - 0.05f;
                         if (alpha < 0){Destroy(this.gameObject);}
                        }
         }
  
        // The slide-in shrinks by a tenth each tick, approaching zero without reaching it exactly.
        first_offset.x = first_offset.x - first_offset.x / 10f;
        first_offset.y = first_offset.y - first_offset.y / 10f;
        
        if (StartEffect.twitching_effect == true)
         {
           // Wobble of plus or minus 2 degrees, advancing 0.5 radians per tick, only when fully
           // visible, settled and hovered but not held.
           if (alpha >= 1 && Mathf.Round(first_offset.x) == 0 && Mathf.Round(first_offset.y) == 0)
            {
             if (scale == 1.025f)
             {
              angle2 = angle2 +0.5f;
              angle3 = Mathf.Cos(angle2)*2;
             }
              else {angle3 = 0;}
            }
           else {angle3 = 0;}
         }
       }
 }
//==========================================================================================================
void z_load_from_string(string value)
 {
   // Characters after the last '*' are discarded, so every field needs its trailing separator.
   string cache_string = string.Empty;
   string compare_string = string.Empty;
   int index = 0;

   for (cycle = 0; cycle < value.Length; cycle++)
    {
     compare_string = value.Substring(cycle,1);
     if (compare_string != "*")
      {
       cache_string = cache_string + compare_string;
      }
     else
      {
       loaded_string[index] = cache_string;
       cache_string = string.Empty;
       index = index + 1;
      }
    }
   

   // Size is rounded up to whole units.
   ImageSettings.base_size.x = Mathf.Ceil(float.Parse(loaded_string[0]));
   ImageSettings.base_size.y = Mathf.Ceil(float.Parse(loaded_string[1]));
   ImageSettings.offset.x = float.Parse(loaded_string[2]);
   ImageSettings.offset.y = float.Parse(loaded_string[3]);

   // The anchor is matched by enum name; an unknown name keeps the current value.
   if (loaded_string[4] == "MiddleCenter"){ImageSettings.screen_side = TextAnchor.MiddleCenter;}
   if (loaded_string[4] == "MiddleLeft"){ImageSettings.screen_side = TextAnchor.MiddleLeft;}
   if (loaded_string[4] == "MiddleRight"){ImageSettings.screen_side = TextAnchor.MiddleRight;}
   if (loaded_string[4] == "LowerCenter"){ImageSettings.screen_side = TextAnchor.LowerCenter;}
   if (loaded_string[4] == "LowerLeft"){ImageSettings.screen_side = TextAnchor.LowerLeft;}
   if (loaded_string[4] == "LowerRight"){ImageSettings.screen_side = TextAnchor.LowerRight;}
   if (loaded_string[4] == "UpperCenter"){ImageSettings.screen_side = TextAnchor.UpperCenter;}
   if (loaded_string[4] == "UpperLeft"){ImageSettings.screen_side = TextAnchor.UpperLeft;}
   if (loaded_string[4] == "UpperRight"){ImageSettings.screen_side = TextAnchor.UpperRight;}
   
   TextSettings.color_text.r = float.Parse(loaded_string[5]);
   TextSettings.color_text.g = float.Parse(loaded_string[6]);
   TextSettings.color_text.b = float.Parse(loaded_string[7]);
   TextSettings.color_text.a = float.Parse(loaded_string[8]);
   
   TextSettings.size_text = int.Parse(loaded_string[9]);
   
   if (loaded_string[10] == "MiddleCenter"){TextSettings.text_alignment = TextAnchor.MiddleCenter;}
   if (loaded_string[10] == "MiddleLeft"){TextSettings.text_alignment = TextAnchor.MiddleLeft;}
   if (loaded_string[10] == "MiddleRight"){TextSettings.text_alignment = TextAnchor.MiddleRight;}
   if (loaded_string[10] == "LowerCenter"){TextSettings.text_alignment = TextAnchor.LowerCenter;}
   if (loaded_string[10] == "LowerLeft"){TextSettings.text_alignment = TextAnchor.LowerLeft;}
   if (loaded_string[10] == "LowerRight"){TextSettings.text_alignment = TextAnchor.LowerRight;}
   if (loaded_string[10] == "UpperCenter"){TextSettings.text_alignment = TextAnchor.UpperCenter;}
   if (loaded_string[10] == "UpperLeft"){TextSettings.text_alignment = TextAnchor.UpperLeft;}
   if (loaded_string[10] == "UpperRight"){TextSettings.text_alignment = TextAnchor.UpperRight;}
   
   TextSettings.text_offset.x = float.Parse(loaded_string[11]);
   TextSettings.text_offset.y = float.Parse(loaded_string[12]);
   
   TextSettings.color_shadow_text.r = float.Parse(loaded_string[13]);
   TextSettings.color_shadow_text.g = float.Parse(loaded_string[14]);
   TextSettings.color_shadow_text.b = float.Parse(loaded_string[15]);
   TextSettings.color_shadow_text.a = float.Parse(loaded_string[16]);

   // All flags are cleared first so only fields reading exactly True end up set.
   StartEffect.rotate_effect = false;
   StartEffect.scale_effect = false;
   StartEffect.alpha_effect = false;
   StartEffect.move_effect = false;
   StartEffect.twitching_effect = false;
   StartEffect.start_by_offset = false;

   if (loaded_string[17] == "True"){StartEffect.rotate_effect = true;}
   if (loaded_string[18] == "True"){StartEffect.scale_effect = true;}
   if (loaded_string[19] == "True"){StartEffect.alpha_effect = true;}
   if (loaded_string[20] == "True"){StartEffect.move_effect = true;}
   if (loaded_string[21] == "True"){StartEffect.twitching_effect = true;}
   if (loaded_string[22] == "True"){StartEffect.start_by_offset = true;}
   else
    {
     // Without start_by_offset the row delay is skipped: with vertical_number 3, step becomes 59
     // and the next tick reaches 60, past the 21 needed; row 0 gets -2 and starts on the second
     // tick.
     step = 20*ImageSettings.vertical_number - 1;
     if (ImageSettings.vertical_number == 0){step = -2;}
    }   
    
   ImageSettings.mask_size.x = float.Parse(loaded_string[23]);
   ImageSettings.mask_size.y = float.Parse(loaded_string[24]);

  TextSettings.shadow_offset.x = float.Parse(loaded_string[25]);
  TextSettings.shadow_offset.y = float.Parse(loaded_string[26]);
   
  // Recording the loaded anchor stops the next frame's anchor-change check from resetting the
  // loaded offset.
  pre_screen_side = ImageSettings.screen_side;

  font_base.font = TextSettings.font;
  font_base.alignment = TextSettings.text_alignment;
  font_base.normal.textColor = TextSettings.color_text;
  font_base.fontSize = TextSettings.size_text;
  font_base.contentOffset = TextSettings.text_offset;

  font_shadow.fontSize = TextSettings.size_text;
  font_shadow.font = TextSettings.font;
  font_shadow.contentOffset = new Vector2(TextSettings.text_offset.x + TextSettings.shadow_offset.x, TextSettings.text_offset.y + TextSettings.shadow_offset.y);
  font_shadow.alignment = TextSettings.text_alignment;  
  font_shadow.normal.textColor = TextSettings.color_shadow_text;

   // The slide-in starts away from the anchor: left anchors start further left, right anchors
   // further right, centered and lower-center ones below, and upper ones above, shifted further up
   // by the grid rows.
   if (StartEffect.move_effect == true)
    {
     if (ImageSettings.screen_side == TextAnchor.LowerLeft || ImageSettings.screen_side == TextAnchor.MiddleLeft)
      {
        first_offset.x = -(ImageSettings.offset.x + ImageSettings.base_size.x);
      }
     if (ImageSettings.screen_side == TextAnchor.LowerRight || ImageSettings.screen_side == TextAnchor.MiddleRight)
      {
        first_offset.x = Mathf.Abs(ImageSettings.offset.x) + ImageSettings.base_size.x;
      }
     if (ImageSettings.screen_side == TextAnchor.LowerCenter || ImageSettings.screen_side == TextAnchor.MiddleCenter)
      {
        first_offset.y = Screen.height + ImageSettings.offset.y;
      }
     if (ImageSettings.screen_side == TextAnchor.UpperCenter || ImageSettings.screen_side == TextAnchor.UpperLeft || ImageSettings.screen_side == TextAnchor.UpperRight)
      {
        first_offset.y = -(ImageSettings.offset.y + ImageSettings.base_size.y);
        // height is the pixel height computed earlier this frame.
        first_offset.y -= height * ImageSettings.vertical_number;
      }
    }

    z_text_position_calc(1);
    button_image = ImageSettings.image1;
  }
//==========================================================================================================
 void OnGUI()
  {  
   // Nothing is drawn until the intro has counted draw to 5.
   if (draw == 5)
   {
    if (hide == 0)
    { 
    GUI.depth = depth;
    // At alpha 0 GUI.color is left as it was.
    if (alpha > 0){GUI.color = new Color(r,g,b,alpha);}
    // Each call multiplies into GUI.matrix, so the wobble, intro spin, intro zoom and hover scale
    // combine, and the text below is drawn under all of them plus its own scale.
    if (angle3 != 0){GUIUtility.RotateAroundPivot(angle3, new Vector2(x+half_width, y+half_height));}
    if (angle_eff > 0.1){GUIUtility.RotateAroundPivot(-angle_eff, new Vector2(x+half_width, y+half_height));}
    if (scale_eff > 1){GUIUtility.ScaleAroundPivot(new Vector2(scale_eff,scale_eff), new Vector2(x+half_width, y+half_height));}
    if (button_image != null)
      {
       GUIUtility.ScaleAroundPivot(new Vector2(scale,scale), new Vector2(x+half_width, y+half_height));
	   // In cell_mode image3 is drawn first, beneath the current image; upper_layer adds image2 on
	   // top.
	   if (cell_mode == true){GUI.DrawTexture(new Rect(x + first_offset.x + end_offset.x, y + first_offset.y + end_offset.y, width, height), ImageSettings.image3);}
       GUI.DrawTexture(new Rect(x + first_offset.x + end_offset.x, y + first_offset.y + end_offset.y, width, height), button_image);
       if (ImageSettings.upper_layer == true){GUI.DrawTexture(new Rect(x + first_offset.x + end_offset.x, y + first_offset.y + end_offset.y, width, height), ImageSettings.image2);}
      }
    
    if (textline != string.Empty)
      {
       // Text is scaled by Screen.height / 800 about the alignment pivot, which moves with the
       // exit slide.
       GUIUtility.ScaleAroundPivot(new Vector2(Screen.height / font_size,Screen.height / font_size), new Vector2(coord_for_scale.x + end_offset.x, coord_for_scale.y + end_offset.y));
       // The shadow is drawn first so the main text covers it; it uses the tag-free line when the
       // text had color tags.
       if (no_color_line != textline)
        {
         GUI.Label(new Rect(x + first_offset.x + end_offset.x, y + first_offset.y + end_offset.y, width, height), no_color_line, font_shadow);
        }
       else
        {
         GUI.Label(new Rect(x + first_offset.x + end_offset.x, y + first_offset.y + end_offset.y, width, height), textline, font_shadow);
        }
       GUI.Label(new Rect(x + first_offset.x + end_offset.x, y + first_offset.y + end_offset.y, width, height), textline, font_base);
      }
    }
   }
  }
//==========================================================================================================
 void z_init()
  {
   // Placeholder geometry; z_button_process recomputes all of it from ImageSettings on the first
   // Update.
   x = 100;
   y = 100;
   width = 300;
   height = 100;
   base_x = x;
   base_y = y;
   
   ImageSettings.base_size.x = width;
   ImageSettings.base_size.y = height;

   // Falls back to the font resource named arial_black when none is assigned.
   if (TextSettings.font == null){TextSettings.font = (Font)Resources.Load("arial_black");}

   font_base.richText = true;
  }
//==========================================================================================================
 public void anim_destroy(int value)
  {
    // Starts the exit animation; the value selects the slide direction as described for
    // alpha_destroy, and 0 leaves the object live.
    alpha_destroy = value;
  }
//==========================================================================================================
}
