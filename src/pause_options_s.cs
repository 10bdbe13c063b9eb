/*
 * On press, replaces the parent menu with options_set unless an instantiated options object
 * already exists, so only one options menu opens.
 */
using UnityEngine;

public class pause_options_s : MonoBehaviour
{
	private pgs pgs;
	public GameObject options_set;

	void  Start ()
	{
		pgs = GetComponent<pgs>();
	}
	
	void  Update ()
	{
		if (pgs.pressed)
			if (GameObject.Find("options(Clone)")==null)
			{
				Destroy(gameObject.transform.parent.gameObject);
				Instantiate(options_set,Vector3.zero,gameObject.transform.rotation);
			}
	}
}
