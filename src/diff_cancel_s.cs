/*
 * On a press, spawns base_menu at this object's position and destroys the whole root of the
 * difficulty menu.
 */
using UnityEngine;

public class diff_cancel_s : MonoBehaviour
{

	pgs pgs;
	
	public GameObject base_menu;
	

	void Start ()
	{
	
	
		pgs = GetComponent<pgs>();
	}
	
	
	
	void Update ()
	{
		if(pgs.pressed){
		Instantiate(base_menu,transform.position,transform.rotation);
		Destroy(transform.root.gameObject);
		
		}
	
	
	}
}
