/*
 * Drifts in a random direction at up to 0.2 per tick while easing fire_distort_s.distort 10% per
 * tick toward zero, and is destroyed after 100 ticks.
 */
using UnityEngine;

public class distort_sphere_s : MonoBehaviour 
{

	private fire_distort_s fire_distort_s;
	private float speed;
	private int rel;

	void  Start()
	{
		fire_distort_s = GetComponent<fire_distort_s>();
		speed = Random.value*0.2f;
		transform.Rotate(Random.value*360,Random.value*360,Random.value*360);
	}
	
	void  FixedUpdate()
	{
		transform.Translate(Vector3.forward*speed);
		fire_distort_s.distort = Mathf.Lerp(fire_distort_s.distort,0,0.1f);
		rel ++;
		if (rel == 100)
		{
			Destroy(gameObject);
		}
	}
}
