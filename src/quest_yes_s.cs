/*
 * On a press, spawns the difficulty menu at the origin and destroys the root of the confirmation
 * menu.
 */
using UnityEngine;

public class quest_yes_s : MonoBehaviour
{

	
	
	pgs pgs;
	
	public GameObject diff_select;
	

	void Start ()
	{
	
	
		pgs = GetComponent<pgs>();
	}
	
	
	
	void Update ()
	{
		
		
		if(pgs.pressed){
		Instantiate(diff_select,Vector3.zero,transform.rotation);
		Destroy (transform.root.gameObject);
		}
	
	
	
	}
	
	
}
