/*
 * Acts as the new game button. On a press it spawns the quest confirmation at its own position
 * when CW4_save is nonzero, or the difficulty menu at the origin otherwise. It then destroys its
 * whole menu root.
 */
using UnityEngine;

public class base_new_s : MonoBehaviour
{

	
	pgs pgs;
	
	public GameObject diff_select;
	public GameObject quest;
	
	
	
	void Start ()
	{
	
		pgs = GetComponent<pgs>();
	}
	
	
	
	void Update ()
	{
		if(pgs.pressed){
		
			if(PlayerPrefs.GetFloat("CW4_save")!=0){
			 Instantiate(quest,transform.position,transform.rotation);
			}
			else{
			Instantiate(diff_select,Vector3.zero,transform.rotation);
			}
		
		Destroy(transform.root.gameObject);
		}
	
	}
}
