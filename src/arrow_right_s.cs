/*
 * Sends to_right to the object named Main Camera on each frame its pgs component reports pressed,
 * stepping the chapter selection one entry right.
 */
using UnityEngine;

public class arrow_right_s : MonoBehaviour
{

	
	
	pgs pgs;
	
	
	
	void Start ()
	{
	
		
		pgs = GetComponent<pgs>();
	}
	
	
	
	void Update ()
	{
	
		if(pgs.pressed){
		GameObject.Find("Main Camera").SendMessage("to_right");
		}
		
		
	
	}
}
