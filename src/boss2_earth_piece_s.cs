/*
 * Debris that arcs out and falls back down. Each tick it rises by a fixed jump_power and falls by
 * a growing grave, so a jump of 0.15 peaks near tick 30. Past tick 20 and below y 0.15 it stops,
 * its spin decays, and after 50 to 150 ticks it sinks 0.01 per tick and is destroyed below y -0.7.
 */
using UnityEngine;

public class boss2_earth_piece_s : MonoBehaviour 
{

	public GameObject mesh;

	private float grave;
	private float scale;
	private int stop;
	private int rel1;
	private int rel2;
	private float sp = 10;
	private float need_rel;
	private float jump_power = 0.06f;

	void  Start()
	{
		jump_power = 0.1f + Random.value*0.1f;
		scale = 1 + Random.value*1;
		transform.Rotate(0,Random.value*360,0);
		transform.localScale = new Vector3(scale,scale,scale);
		mesh.transform.rotation = Quaternion.Euler(Random.value*360,Random.value*360,Random.value*360);
		need_rel = Random.value*100;
	}
	
	void  FixedUpdate()
	{
		if (stop == 0)
		{
			grave += 0.005f;
			transform.position = new Vector3(transform.position.x,transform.position.y-grave,transform.position.z);
			transform.position = new Vector3(transform.position.x,transform.position.y+jump_power,transform.position.z);
			transform.Translate(Vector3.forward*0.1f);
			mesh.transform.Rotate(10,10,10);
			
			rel1 ++;
			
			
			if (transform.position.y < 0.15f && rel1 > 20)
			{
				stop = 1;
			}
		}
		if (stop == 1)
		{
			rel2 ++;
			sp = Mathf.Lerp(sp,0,0.05f);
			mesh.transform.Rotate(sp,sp,sp);
			if (rel2 > 50 + need_rel)
			{
				transform.position = new Vector3(transform.position.x,transform.position.y-0.01f,transform.position.z);
				if (transform.position.y < -0.7f)
				{
					Destroy(gameObject);
				}
			}
		}
	}
}
