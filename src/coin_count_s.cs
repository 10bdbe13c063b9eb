/*
 * Shows the soul count on its pgs label every frame and sends a single soul_collector unlock to
 * ach_controller once count reaches 300.
 */
using UnityEngine;

public class coin_count_s : MonoBehaviour
{
	private pgs pgs;

	public float rot;
	public float count;
	private int soul_collector;
	
	void  Start ()
	{
		pgs = GetComponent<pgs>();
	}
	
	void  Update ()
	{
		if (soul_collector==0)
			if (count>=300)
			{
				GameObject.Find("ach_controller").SendMessage("unlock","soul_collector");
				soul_collector=1;
			}
		pgs.TextSettings.one_string = "SOULS: "+count.ToString();
	}
	
	void zero_alpha()
	{
		pgs.hide = 1;
	}
}
