/*
 * Flying debris: after a random yaw it arcs forward under growing gravity while its mesh tumbles,
 * and it stops once it is below y 0.15 after 20 steps. It then slows its spin. After more than 50
 * plus a random 0 to 100 steps, it sinks 0.01 per step and is destroyed below -0.7.
 */
using UnityEngine;

public class chest_part_s : MonoBehaviour {

	public GameObject mesh;
	private float grave;
	private float scale;
	private int stop;
	private int rel1;
	private int rel2;
	private float need_rel;
	private float speed;
	private float jump_power=0.06f;
	private int me_small;
	private float sp=10;
	// Use this for initialization
	void Start () {

		jump_power=0.03f+Random.value*0.05f;

		// small must run before Start for its smaller scale to stay, since Start overwrites the
		// scale while me_small is 0.
		if(me_small==0) {


			scale=0.5f+Random.value*0.15f;
			transform.localScale=new Vector3(scale,scale,scale);

		}
		transform.Rotate(0,Random.value*360,0);
		mesh.transform.rotation=Quaternion.Euler(Random.value*360,Random.value*360,Random.value*360);
		need_rel=Random.value*100;

		speed=0.05f+Random.value*0.05f;

	}
	
	void FixedUpdate () {

		if(stop==0) {

		grave+=0.003f;

		transform.position=new Vector3(transform.position.x,transform.position.y-grave,transform.position.z);

		transform.position=new Vector3(transform.position.x,transform.position.y+jump_power,transform.position.z);

		transform.Translate(Vector3.forward*speed);


		mesh.transform.Rotate(10,10,10);

		rel1++;

		if(transform.position.y<0.15f&&rel1>20) {

			stop=1;

		}

		}


		if(stop==1) {

			rel2++;

			// sp decays by 5% per step: starting from 10, it is about 3.6 after 20 steps.
			sp=Mathf.Lerp(sp,0,0.05f);
			mesh.transform.Rotate(sp,sp,sp);

			if(rel2>50+need_rel) {

				transform.position=new Vector3(transform.position.x,transform.position.y-0.01f,transform.position.z);

				if(transform.position.y<-0.7f) {

					Destroy(this.gameObject);

				}
			}
		}
	}

	void small () {

		me_small=1;

		scale=0.1f+Random.value*0.15f;
		transform.localScale=new Vector3(scale,scale,scale);
	}
}
