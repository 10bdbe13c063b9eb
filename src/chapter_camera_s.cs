/*
 * Runs the chapter select camera. curr_obj indexes some_obj, and each fixed step the camera's z
 * moves 10% of the remaining distance toward the selected object's z. Update writes the entry's
 * title into the chapter_text pgs and moves the selection on A/D or the arrow keys. arrow_left_s
 * and arrow_right_s reach the same to_left and to_right through SendMessage, and begin_s reads
 * curr_obj to decide what to start.
 */
using UnityEngine;

public class chapter_camera_s : MonoBehaviour
{
	
	
	public GameObject[] some_obj;
	public int curr_obj=0;
	
	
	private float to_z;
	
	
	pgs pgs;
	
	
	private GameObject sound_controller;
	private sound_controller_s sound_controller_s;
	
	void Start ()
	{
		
		
	sound_controller = GameObject.Find("sound_controller");
	sound_controller_s=sound_controller.GetComponent<sound_controller_s>();
		pgs = GameObject.Find("chapter_text").GetComponent<pgs>();
		
		// Starts on the last unlocked entry; for example, CW4_clear 3 selects index 2.
		curr_obj=(int)PlayerPrefs.GetFloat("CW4_clear")-1;
		
		Cursor.visible=true;
	
	}
	
	
	void FixedUpdate ()
	{
	
		to_z=Mathf.Lerp (transform.position.z,some_obj[curr_obj].transform.position.z,0.1f);
		
		transform.position=new Vector3(transform.position.x,transform.position.y,to_z);
	}


	void Update ()
	{
	
	// Even indices are chapters and odd indices are that chapter's boss, matching the order
	// begin_s loads them in.
	if(curr_obj==0){
	pgs.TextSettings.one_string="CHAPTER 1: catacombs";
	
	}
	
		if(curr_obj==1){
	pgs.TextSettings.one_string="BOSS: Fallen Priest";
	
	}
	
		if(curr_obj==2){
	pgs.TextSettings.one_string="CHAPTER 2: abandoned paradise";
	
	}
	
			if(curr_obj==3){
	pgs.TextSettings.one_string="BOSS: CORPSE EATER";
	
	}
	if(curr_obj==4){
	pgs.TextSettings.one_string="CHAPTER 3: GOLDEN CAVES";
	
	}
	
			if(curr_obj==5){
	pgs.TextSettings.one_string="BOSS: REXOUL";
	
	}
	if(curr_obj==6){
	pgs.TextSettings.one_string="CHAPTER 4: cursed world";
	
	}
	
			if(curr_obj==7){
	pgs.TextSettings.one_string="BOSS: FATHER";
	
	}
	
	if(Input.GetKeyDown("a")|| Input.GetKeyDown (KeyCode.LeftArrow)){
	to_left();
	
	}
	
	if(Input.GetKeyDown("d")|| Input.GetKeyDown (KeyCode.RightArrow)){
	to_right();
	
	}
	
	
	
	}
	
	void to_left(){
	
	if(curr_obj>0){
	sound_controller_s.sound_play("sound_change",transform.position);
	curr_obj--;
	}
	
	}
	
	
		void to_right(){
		// The selection is bounded to 0 to 7, and the change sound plays only when the index
		// actually moves.
		if(curr_obj<7){
	
	sound_controller_s.sound_play("sound_change",transform.position);
	curr_obj++;
	}
	}
}
