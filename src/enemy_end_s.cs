/*
 * Breaks up a corpse: after 200 fixed steps it strips all physics, sinks the parts for 50 steps,
 * then removes itself.
 */
using UnityEngine;

public class enemy_end_s : MonoBehaviour {
private int rel;
private Component[] all_obj;
private int i;

	void  Start (){
		all_obj = gameObject.GetComponentsInChildren<Transform>();
	}
	
	void  FixedUpdate (){
		rel++;
		if(rel>200){
			// Step 201 removes every CharacterJoint and Rigidbody in the hierarchy; from 201 to
			// 250 the parts sink 0.003 per step, 0.15 units in all.
			if(rel ==  201){
				for(i=0;i<all_obj.Length;i++){
					Rigidbody my_rigid = all_obj[i].GetComponent<Rigidbody>();
					CharacterJoint my_joint = all_obj[i].GetComponent<CharacterJoint>();
					
					if(my_joint!= null){
						Destroy(my_joint);
					}
					if(my_rigid!= null){
						Destroy(my_rigid);
					}
				}
			}
			for(i=0;i<all_obj.Length;i++){
				// Only the root's own children sink; deeper parts move with them.
				if(all_obj[i].transform.parent == transform){

				all_obj[i].transform.position = new Vector3(all_obj[i].transform.position.x,all_obj[i].transform.position.y-0.003f,all_obj[i].transform.position.z);
			}}
			if( rel == 250){
				Destroy(gameObject);
			}
		}
	}
	
}
