/*
 * Sends to_left to the object named Main Camera on each frame its pgs component reports pressed,
 * stepping the chapter selection one entry left.
 */
using UnityEngine;

public class arrow_left_s : MonoBehaviour
{

	
	
	pgs pgs;
	
	
	
	void Start ()
	{
	
		
		pgs = GetComponent<pgs>();
	}
	
	
	
	void Update ()
	{
	
		if(pgs.pressed){
		GameObject.Find("Main Camera").SendMessage("to_left");
		}
		
		
	
	}
}
