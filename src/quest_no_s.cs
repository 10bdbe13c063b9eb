/*
 * On a press, spawns base_menu at this object's position and destroys the root of the confirmation
 * menu.
 */
using UnityEngine;

public class quest_no_s : MonoBehaviour
{

	
	
	pgs pgs;
	
	public GameObject base_menu ;
	

	void Start ()
	{
	
	
		pgs = GetComponent<pgs>();
	}
	
	
	
	void Update ()
	{
	
		if(pgs.pressed){
		Instantiate(base_menu,transform.position,transform.rotation);
		Destroy (transform.root.gameObject);
		
		}
	
	
	}
}
