/*
 * Start and FixedUpdate are empty, so attaching this adds no behaviour.
 */
using UnityEngine;

public class opt_mus_s : MonoBehaviour
{

	void  Start ()
	{
		
	}
	
	void  FixedUpdate ()
	{
		
	}
}
