/*
 * Flings a body part as it spawns, pushing it away from the camera and upward, and spins it at a
 * rate that decays to zero.
 */
using UnityEngine;

public class body_impact_s : MonoBehaviour {


	public float power = 100;
	private Rigidbody my_rigid;
	
	private GameObject my_camera;
	
	private float rot;
	
	private float power_rand;
	private float rot_rand;

	
	void  Start (){
	
	// power is scaled once to 60-100%, and the forward push is scaled by 60-100% again, so a power
	// of 100 pushes forward with 36 to 100; the upward push is 70% of the once-scaled power.
	power_rand = 0.6f+Random.value*0.4f;
	
	power*=power_rand;
	my_rigid = GetComponent<Rigidbody>();
	my_camera = GameObject.Find("camera_obj");
	my_rigid.AddForce(my_camera.transform.forward*(power*(0.6f+Random.value*0.4f)));
	
	my_rigid.AddForce(my_camera.transform.up*(power*0.7f));
	if(Random.value>0.5){
		rot = Random.Range(5,10);
	
	}else{
		rot = Random.Range(-5,-10);
	
	}
	
	if(transform.root.name == "enemy5_end(Clone)"){
		rot = -3;
		rot += Random.value*6;
	
	}
	}
	
	void  FixedUpdate (){
	
	
	// rot moves 0.1 toward zero each step, so a spin of 5 stops after 50 steps.
	if(rot>0){
		rot-=0.1f;
		if(rot<0){
			rot = 0;
		}
	
	}
	
	if(rot<0){
		rot+=0.1f;
		if(rot>0){
			rot = 0;
		}
	
	}
	transform.Rotate(rot,rot,rot);
	}
}
