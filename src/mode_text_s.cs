/*
 * Reads CW4_mode once in Start and labels it IMP, DEMON or SATAN for 1, 2 or 3; any other value
 * leaves the label unchanged.
 */
using UnityEngine;

public class mode_text_s : MonoBehaviour
{
	pgs pgs;
	float mode;
	
	void  Start ()
	{
		mode = PlayerPrefs.GetFloat("CW4_mode");
		pgs = GetComponent<pgs>();
	}
	
	void  Update ()
	{
		if (mode == 1)
			pgs.TextSettings.one_string = "MODE: IMP";
		if (mode == 2)
			pgs.TextSettings.one_string = "MODE: DEMON";
		if (mode == 3)
			pgs.TextSettings.one_string = "MODE: SATAN";
	}
}
