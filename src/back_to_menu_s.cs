/*
 * Loads the menu scene on any frame its pgs component reports pressed.
 */
using UnityEngine;

public class back_to_menu_s : MonoBehaviour
{

	
	
	pgs pgs;
	
	
	
	void Start ()
	{
	
		
		pgs = GetComponent<pgs>();
	}
	
	
	
	void Update ()
	{
	
		if(pgs.pressed){
		
		
		Application.LoadLevel("menu");
		
		}
		
		
	
	}
}
