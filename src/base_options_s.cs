/*
 * On a press, spawns the options menu at the origin and destroys the root of the current menu.
 */
using UnityEngine;

public class base_options_s : MonoBehaviour
{

	
	pgs pgs;
	
	public GameObject options;
	
	
	
	void Start ()
	{
	
	
		pgs = GetComponent<pgs>();
	}
	
	
	
	void Update ()
	{
	
		
	if(pgs.pressed){
	Instantiate(options,Vector3.zero,transform.rotation);
	Destroy (transform.root.gameObject);
	
	}
	
	}
}
