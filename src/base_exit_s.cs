/*
 * Quits the application on any frame its pgs component reports pressed.
 */
using UnityEngine;

public class base_exit_s : MonoBehaviour
{

	
	
	pgs pgs;
	
	
	
	
	void Start ()
	{
	
		
		pgs = GetComponent<pgs>();
	}
	
	
	
	void Update ()
	{
	
		if(pgs.pressed){
		Application.Quit();
		}
		
		
	
	}
}
