/*
 * Animates remains over a step counter. For the first 99 steps it turns toward the camera, and at
 * step 70 it shakes the camera through gg. From step 201 it strips joints and rigidbodies and
 * sinks every child by 0.003 per step.
 */
using UnityEngine;

public class enemy6_end_s : MonoBehaviour {
	private int rel;
	private Component[] all_obj;
	private int i;
	private GameObject my_camera;
	private GameObject gg;

	// Use this for initialization
	void Start () {
		my_camera = GameObject.Find("camera_obj");

		// GetComponentsInChildren includes this object's own Transform, and the list is fixed at
		// Start.
		all_obj = gameObject.GetComponentsInChildren<Transform>();
		gg = GameObject.Find("gg");
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		rel+=1;
		if(rel<100){
			transform.rotation = Quaternion.Lerp(transform.rotation, 
			                                       Quaternion.Euler(transform.rotation.eulerAngles.x,
			                                                        180+my_camera.transform.rotation.eulerAngles.y,
			                                                        transform.rotation.eulerAngles.z),
			                                       0.3f);
		}
		
		if(rel==70){
			gg.SendMessage("camera_quake",0.5f);
		}

		if(rel>200){
			// Joints and rigidbodies are removed once, on step 201, before the sinking begins.
			if(rel==201){ //первый кадр убираем компоненты со всех частей
				for(i=0;i<all_obj.Length;i+=1){
					Rigidbody my_rigid = all_obj[i].GetComponent<Rigidbody>();
					CharacterJoint my_joint = all_obj[i].GetComponent<CharacterJoint>();
					if(my_joint!=null){
						Destroy(my_joint);
					}
					if(my_rigid!=null){
						Destroy(my_rigid);
					}
				}
			}
			for(i=0;i<all_obj.Length;i+=1){
				// The root is skipped, so only the children sink.
				if(all_obj[i] != transform){ //не затрагиваем обощий
					all_obj[i].transform.position = new Vector3(all_obj[i].transform.position.x,
					                                            all_obj[i].transform.position.y-0.003f,
					                                            all_obj[i].transform.position.z);
				}
			}
		}
	}
}
