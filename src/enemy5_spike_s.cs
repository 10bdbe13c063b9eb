/*
 * Moves a spike toward gg. On hitting gg it deals damage and removes itself; on meeting a
 * pps_collider or a layer 14 object it stops and fades out.
 */
using UnityEngine;

public class enemy5_spike_s : MonoBehaviour {
	public GameObject mesh;
	private GameObject gg;
	public float speed = 0.05f;
	private RaycastHit coll_ray;
	private float alpha=1;
	private int stop;
	public GameObject spike_eff;
	private int rel;

	public Material hide_mat;
	private int rel2;
	private Renderer my_rend;

	// Use this for initialization
	void Start () {
		gg = GameObject.Find("gg");
		gg.SendMessage("camera_quake",0.3f);

		// The aim point is 0.1 below gg's position.
		transform.rotation = Quaternion.LookRotation(gg.transform.position-new Vector3(0,0.1f,0)-transform.position); //поворот в сторону

		my_rend = mesh.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {

		rel+=1;
		// The effect is spawned once, on the second step.
		if(rel==2){
			Instantiate(spike_eff, transform.position, transform.rotation);
		}

		if(stop==0){
			transform.Translate(Vector3.forward*speed); //линейный рост

			//если что то поймали
			coll_ray = my_ray(transform.position, transform.forward, 1);
			// The ray looks one unit ahead with no layer mask.
			if(coll_ray.collider!=null){ //если еще не пуст
				if(coll_ray.collider.name=="gg"){ //столкнулись с ГГ
					coll_ray.collider.SendMessage("set_damage",10);
					Destroy(gameObject);
				}
				if(coll_ray.collider.tag=="pps_collider" || coll_ray.collider.gameObject.layer == 14){ //столкнулись с РПВ
					//взрыв
					Instantiate(spike_eff, transform.position, transform.rotation);
					stop = 1;
					rel2 = 1;
				}
			}
		}
		//удаляем
		if(rel2>0){
			rel2+=1;
			// rel2 reaches 2 on the stopping step, so the material swap happens at once. After
			// that, alpha drops 0.01 per step and the spike is destroyed after about 100 more
			// steps.
			if(rel2==2){
				my_rend.material = hide_mat;
			} else {
				my_rend.material.SetColor("_Color",new Color(0.3f,0.3f,0.3f,alpha)); //полупрозрачный
				alpha-=0.01f;
				if(alpha<0){
					Destroy(gameObject);
				}
			}
		}
	}


	RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist){
		RaycastHit hit;
		Debug.DrawRay(start_pos, (start_pos+dir-start_pos).normalized*dist, Color.white); //показ
		Debug.DrawRay(start_pos, (start_pos+dir-start_pos).normalized*0.1f, Color.blue); //показ
		Physics.Raycast(start_pos, (start_pos+dir-start_pos).normalized, out hit, dist); //создаем луч
		return hit;
	}

}
