/*
 * Spawns enemies for testing: holding left Shift and pressing a number key from 1 to 7 spawns the
 * matching prefab once per key press, using this object's rotation.
 */
using UnityEngine;

public class enemy_test_s : MonoBehaviour {

	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject enemy5;
	public GameObject enemy6;
	public GameObject enemy7;
	
	void  Start (){
		
	}
	
	void  Update (){
		
		if(Input.GetKeyDown("1")&&Input.GetKey(KeyCode.LeftShift)){
			// Only enemy1 spawns at this object's position; enemies 2 to 7 use the position stored
			// in their own prefab.
			Instantiate(enemy1,transform.position,transform.rotation);
		}
		if(Input.GetKeyDown("2")&&Input.GetKey(KeyCode.LeftShift)){
			Instantiate(enemy2,enemy2.transform.position,transform.rotation);
		}
		if(Input.GetKeyDown("3")&&Input.GetKey(KeyCode.LeftShift)){
			Instantiate(enemy3,enemy3.transform.position,transform.rotation);
		}
		if(Input.GetKeyDown("4")&&Input.GetKey(KeyCode.LeftShift)){
			Instantiate(enemy4,enemy4.transform.position,transform.rotation);
		}
		if(Input.GetKeyDown("5")&&Input.GetKey(KeyCode.LeftShift)){
			Instantiate(enemy5,enemy5.transform.position,transform.rotation);
		}
		if(Input.GetKeyDown("6")&&Input.GetKey(KeyCode.LeftShift)){
			Instantiate(enemy6,enemy6.transform.position,transform.rotation);
		}
		if(Input.GetKeyDown("7")&&Input.GetKey(KeyCode.LeftShift)){
			Instantiate(enemy7,enemy7.transform.position,transform.rotation);
		}
	}
}
