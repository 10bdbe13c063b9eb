/*
 * Throws its object in a random arc. Start picks its scale, heading, upward push, sideways drift
 * and rest delay. FixedUpdate moves it while the child mesh spins, then lets it rest, sink and be
 * destroyed.
 */
using UnityEngine;


public class colum_rock_s : MonoBehaviour 
{
	public GameObject mesh;
	
	
	float grave;
	float scale;

	float jump_power = 0.06f;
	
	int stop = 0;
	
	int rel1 = 0;
	int rel2 = 0;
	
	float need_rel;
	
	float side_speed;
	
	// Use this for initialization
	void Start () 
	{
		jump_power = 0.06f + Random.value*0.05f;
		
		scale = 0.5f + Random.value*0.5f;
		transform.Rotate (0, Random.value *360,0);
		
		transform.localScale = new Vector3 (scale,scale,scale);
		
		mesh.transform.rotation = Quaternion.Euler (Random.value*360,Random.value*360,Random.value*360);
		
		need_rel = Random.value*100;
		
		side_speed = Random.value*0.1f;
		
		
	}
	
	float sp = 10;
	
	void FixedUpdate () 
	{
		if (stop == 0)
		{
		// Gravity grows by 0.005 a step against a fixed jump_power, so the rock climbs until grave
		// catches up. For example, a jump_power of 0.08 gives about 16 rising steps.
		grave += 0.005f;
		transform.position = new Vector3 (transform.position.x,transform.position.y-grave,transform.position.z);
		
		transform.position = new Vector3 (transform.position.x,transform.position.y+jump_power,transform.position.z);
		
		transform.Translate (Vector3.forward*side_speed);
		
		mesh.transform.Rotate (10,10,10);
		
		rel1++;
		
		// Requiring more than 20 steps stops a rock that starts low from landing at once.
		if (transform.position.y <0.15f && rel1 >20)
		{
			stop = 1;
		}
		}
		
		if (stop == 1)
		{
			rel2++;
			// The spin eases toward zero, keeping 95% of its speed each step.
			sp = Mathf.Lerp (sp,0,0.05f);
			mesh.transform.Rotate (sp,sp,sp);
			
			if (rel2 > 50+need_rel)
			{
			transform.position = new Vector3 (transform.position.x,transform.position.y-0.01f,transform.position.z);
			
			
				if (transform.position.y < -0.7f)
				{
					Destroy (gameObject);
				}
			}
			
		}
	}
}
