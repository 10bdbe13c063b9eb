/*
 * Breakable chest: set_damage lowers hp. The first time hp reaches 0 or below, the chest shakes
 * the camera, drops 10 coins, spawns parts and destroys itself. one_create stops further hits in
 * the same frame from repeating the drop.
 */
using UnityEngine;

public class chest_s : MonoBehaviour {

	public GameObject parts;

	public float hp;

	public GameObject coin;


	private int i;

	private int one_create;

	private GameObject gg;

	// Use this for initialization
	void Awake () {
	

	}

	void Start () {
		
		name="chest";

	
		gg=GameObject.Find("gg");

	


	}
	

	void FixedUpdate () {

	
	}

	void set_damage (float value) {

		hp-=value;

		if(hp<=0 && one_create==0) {

			one_create=1;

            gg.SendMessage("camera_quake", 0.3f);

			for(i=0;i<10;i++) {

				GameObject coin_obj;

				coin_obj=(GameObject)Instantiate(coin,transform.position,transform.rotation);

				// Each coin lands at a random offset from -1 to +1 on each axis.
				coin_obj.transform.position=coin_obj.transform.position-new Vector3(1,1,1);

				coin_obj.transform.position=coin_obj.transform.position+new Vector3(Random.value*2,Random.value*2,Random.value*2);

			}

			Instantiate(parts,transform.position,transform.rotation);
			Destroy(this.gameObject);

		}

	}
}
