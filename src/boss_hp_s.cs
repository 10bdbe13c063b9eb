/*
 * Leaves its object in place until start_fight is received. After that, each fixed step moves it
 * 10% of the remaining way toward a fixed local position.
 */
using UnityEngine;

public class boss_hp_s : MonoBehaviour
{

	private int show_me=0;

	void Start ()
	{
	
	
	
	}
	
	void FixedUpdate ()
	{
	
		if(show_me==1){
		transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(0.77f,-0.14f,0.82f),0.1f);
		
		}
	
	
	}
	
	
	
	
	void start_fight(){
	show_me=1;
	}
	
	
	
}
