/*
 * On press, restores time scale 1 and destroys the parent object that holds this button.
 */
using UnityEngine;

public class pause_continue_s : MonoBehaviour
{
	private pgs pgs;

	void  Start ()
	{
		pgs = GetComponent<pgs>();
	}
	
	void  Update ()
	{
		if (pgs.pressed) {
			Time.timeScale = 1;
			Destroy(gameObject.transform.parent.gameObject);
		}
	}
}
