/*
 * Poses a seated boss. Start looks up the scene objects it drives and attaches a breath sound.
 * FixedUpdate spins the distortion plane and holds the Animator in the sit state. LateUpdate then
 * overrides bones after the animation has run.
 */
using UnityEngine;

public class menu_boss_s : MonoBehaviour {
	
	string curr_anim;
	string pre_anim;
	
	public GameObject mesh;
	Animator my_anim;
	
	public GameObject head;
	private gg_s gg_s;
	
	public GameObject armor_part;
	
	public int to_sit = 0;
	
	private GameObject throne;
		
	public GameObject sword;
	
	public GameObject dog;
	
	public GameObject create_eff;
	int sit_time = 0;
	
	public GameObject arm;
	int allow_move = 1;
	float up_value = 0;
	bool rise_hand = false;
	
	GameObject dog_point1;
	GameObject dog_point2;
	GameObject dog_point3;
	
	public GameObject bullet;
	private int mode;
	int mode_rel = 0;
	
	int mode1_rel = 0;
	
	public GameObject ball;
	int dogs_times = 0;
	public float hp;
	
	public GameObject room_controller;
	room_controller_s room_controller_s;
	
	int end_rel = 0;
	
	public Texture2D white;
	private float white_alpha = 0;
	
	public GameObject chapter;
	
	public Texture2D black;
	private float black_alpha = 0;
	
	
	GameObject boss_scaler;
	int boss_end = 0;
	
	GameObject sound_controller;
	sound_controller_s sound_controller_s;
	int one_eff2 = 0;
	
	Collider my_coll;
	
	public GameObject boss_end_eff;
	
	GameObject my_breath;
	
	public GameObject sword2;
	
	int laught_rel = 0;
	
	GameObject my_camera;
	
	GameObject leg;
	
	GameObject distort_plane;
	
	// Use this for initialization
	void Start () 
	{
		sound_controller = GameObject.Find("sound_controller");
		sound_controller_s = sound_controller.GetComponent <sound_controller_s>();
		
		// Parenting the breath sound to the boss makes it follow the boss's position.
		my_breath = sound_controller_s.sound_play("sound_boss4_breath",transform.position);
		my_breath.transform.parent = transform;
		
		// Find returns null when no active object has that name, and the first use of that result
		// would then throw.
		throne = GameObject.Find ("throne_point");
		my_anim = mesh.GetComponent <Animator>();
		
		my_camera = GameObject.Find ("Main Camera");
		
		to_sit = 1;
		
		leg = GameObject.Find ("Character001LLeg2");
		
		distort_plane = GameObject.Find ("distort_plane");
		
		
	}
	
	void FixedUpdate () 
	{
		distort_plane.transform.Rotate (0,6,0);
		
		////////animation///
		curr_anim = "sit";
		
		
		// pre_anim starts as null, so the crossfade to sit is issued once, on the first step, and
		// is not restarted.
		if (curr_anim != pre_anim)
		{
			my_anim.CrossFadeInFixedTime ( curr_anim , 0.75f);
			pre_anim = curr_anim;
		}
	}
	
	
	void LateUpdate() 
	{
		// LateUpdate runs after the Animator, so these fixed leg values replace the animated ones
		// every frame.
		leg.transform.localScale = new Vector3 (0.75f,0.75f,0.75f);
		leg.transform.localRotation = Quaternion.Euler (9.716001f,-4.775f,118.31f);
		
		
		
		
		if (curr_anim == "sit")
		{
			
			
			
				// The head turns halfway between the body's rotation and the camera, then gets
				// fixed offsets of -90 on Y and 245 on Z.
				head.transform.rotation = Quaternion.Lerp (transform.rotation,Quaternion.LookRotation (my_camera.transform.position - head.transform.position),0.5f);
				head.transform.rotation = Quaternion.Euler (head.transform.rotation.eulerAngles.x,head.transform.rotation.eulerAngles.y -90,head.transform.rotation.eulerAngles.z +245);
				// Quaternion.Lerp clamps t to 1, so 1.5 sets the armor part straight to the target
				// angles.
				armor_part.transform.localRotation = Quaternion.Lerp (armor_part.transform.localRotation,Quaternion.Euler (75,73,-30),1.5f);
			
		}
		
		if (rise_hand == true)
		{
		// up_value closes 3% of its gap to 3 each step and passes 1 after 14 steps. Lerp clamps t
		// at 1, so from then on the arm holds the raised pose fully.
		up_value = Mathf.Lerp (up_value,3,0.03f);
		arm.transform.localPosition = Vector3.Lerp (arm.transform.localPosition, new Vector3 (-0.3f,-0.075f,-0.202f),up_value);
		arm.transform.localRotation = Quaternion.Lerp  (arm.transform.localRotation,  Quaternion.Euler(139.758f,-196.414f,-78.15601f),up_value);		
		}
		else
		{
			if (up_value>0)
			{
				// The pull toward the same pose weakens by 0.03 a step, so the animated arm takes
				// over again; from 1 this takes about 34 steps.
				up_value-=0.03f;
				arm.transform.localPosition = Vector3.Lerp (arm.transform.localPosition, new Vector3 (-0.3f,-0.075f,-0.202f),up_value);
				arm.transform.localRotation = Quaternion.Lerp  (arm.transform.localRotation,  Quaternion.Euler(139.758f,-196.414f,-78.15601f),up_value);		
			}
			
		}
		
		if (boss_end == 1)
		{
			// While boss_end is 1, the second sword is pinned to a fixed local pose every frame.
			sword2.transform.localPosition = new Vector3 (1.207f,2.353f,-0.698f);
			sword2.transform.localRotation = Quaternion.Euler (-9.662001f,36.197f,76.26701f);
		}
	}
	
}
