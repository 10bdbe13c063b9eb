/*
 * Throws a debris chunk along a random arc, then lets it spin down, wait, sink and destroy itself.
 * FixedUpdate moves from flight to rest through the stop flag, and relies on Start having
 * randomized power, size and delay first.
 */
using UnityEngine;

public class earth_piece_s : MonoBehaviour {

	public GameObject mesh;

	// Use this for initialization
	void Start () {
		
		jump_power = 0.06f + Random.value*0.05f;
		scale = 0.5f + Random.value*0.5f;
		transform.Rotate (0 ,Random.value*360 , 0);
		transform.localScale = new Vector3 (scale, scale, scale);
		mesh.transform.rotation = Quaternion.Euler (Random.value*360,Random.value*360,Random.value*360);
		need_rel = Random.value*100;

	}

	private float grave;

	private float jump_power= 0.06f;

	private float scale;

	private int stop;

	private int rel1;

	private int rel2;

	private float need_rel;

	private float sp = 10;

	void FixedUpdate () {

		if (stop == 0) {
			// Net rise per step is jump_power minus grave, and grave grows by 0.005 each step;
			// with jump_power 0.08 the piece climbs for 16 steps and then falls.
			grave += 0.005f;
			transform.position = new Vector3 (transform.position.x, transform.position.y-grave, transform.position.z);
			transform.position = new Vector3 (transform.position.x, transform.position.y+jump_power, transform.position.z);
			transform.Translate (Vector3.forward * 0.1f);
			mesh.transform.Rotate (10, 10, 10);

			rel1 ++;
			// The rel1 > 20 check keeps a piece spawned low from stopping at once.
			if (transform.position.y < 0.15f && rel1 > 20) {
				stop = 1;
			}
		}

		if (stop == 1) {

			rel2 ++;
			// Spin speed eases toward zero by 5% per step: 10, 9.5, 9.025 and so on.
			sp = Mathf.Lerp (sp, 0, 0.05f);




			mesh.transform.Rotate (sp,sp,sp);



			// Sinking starts 50 to 150 steps after landing and moves 0.01 per step until the piece
			// is below -0.7.
			if (rel2 > 50 + need_rel) {
				transform.position = new Vector3 (transform.position.x, transform.position.y-0.01f, transform.position.z);
				if (transform.position.y < -0.7f) {
					Destroy (gameObject);
				}
			}

		}
		


	}
}
