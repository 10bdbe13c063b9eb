/*
 * Each frame, zeroes the chosen local axes, pinning the object to its parent's origin along them
 * while leaving the other axes free.
 */
using UnityEngine;

public class freezy_coord_s : MonoBehaviour 
{

	public bool  by_x;
	public bool  by_y;
	public bool  by_z;

	void  Start(){	
	}
	
	void  Update()
	{
		
		if (by_x)
		{
			transform.localPosition = new Vector3(0,transform.localPosition.y,transform.localPosition.z);
		}
		
		
		if (by_y)
		{
			transform.localPosition = new Vector3(transform.localPosition.x,0,transform.localPosition.z);
		}
		
		
		if (by_z)
		{
			transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,0);
		}
	}
}//class
