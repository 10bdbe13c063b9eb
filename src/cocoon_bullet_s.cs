/*
 * A projectile that turns to face the object named gg at spawn and keeps turning toward it for its
 * first 99 physics steps. It speeds up from curr_speed toward speed and casts a short forward ray
 * each step. Hitting gg sends it set_damage with 10. Hitting an obstacle plays a sound. In both
 * cases it spawns bullet_exp and destroys itself.
 */
using UnityEngine;

public class cocoon_bullet_s : MonoBehaviour {

	public float speed = 0.2f;
	private float curr_speed=0.01f;
	private GameObject gg;

	public GameObject mesh;
	RaycastHit coll_ray;
	public GameObject bullet_exp;

	int rel;
	GameObject sound_controller;
	sound_controller_s sound_controller_s;


	// Use this for initialization
	void Start () {
		sound_controller=GameObject.Find("sound_controller");
		sound_controller_s=sound_controller.GetComponent<sound_controller_s>();
		gg=GameObject.Find("gg");
		transform.rotation=Quaternion.LookRotation(gg.transform.position-transform.position);
	}
	
	void FixedUpdate () {
		rel+=1;
		// Steering stops once rel reaches 100, so from then on the bullet flies straight along its
		// last heading.
		if (rel<100)
			transform.rotation=Quaternion.LookRotation(gg.transform.position-transform.position);
		
		if (curr_speed<speed)
			{
			// Starting at 0.01 and adding 0.001 per step, it reaches the default speed of 0.2
			// after about 190 steps. The last add can overshoot speed slightly.
			curr_speed+=0.001f;
			}

		transform.Translate(Vector3.forward*curr_speed);

		mesh.transform.Rotate(30f,30f,30f);

// The 0.2 ray length equals the default top speed, which is also the distance the bullet moves per
// step at that speed.
coll_ray=my_ray(transform.position,transform.forward,0.2f);
		if (coll_ray.collider!=null)
			{
			if (coll_ray.collider.name=="gg")
			{
			coll_ray.collider.SendMessage("set_damage",10);
			Instantiate(bullet_exp,transform.position,Quaternion.Euler(0,0,0));
			Destroy(gameObject);
			}
	// An obstacle is a collider tagged pps_collider, the object named chapter3_terr, or anything
	// on layer 14.
	if (coll_ray.collider.tag=="pps_collider" || coll_ray.collider.name=="chapter3_terr" || coll_ray.collider.gameObject.layer==14)
			{
			sound_controller_s.sound_play("sound_cocoon_bullet",transform.position);
			Instantiate(bullet_exp,transform.position,Quaternion.Euler(0,0,0));
			Destroy(gameObject);
			}
			}

		}//FU


private RaycastHit my_ray(Vector3 start_pos,Vector3 dir,float dist)
	{
	Debug.DrawRay(start_pos,((start_pos+dir)-start_pos).normalized*dist,Color.white);
	Debug.DrawRay(start_pos,((start_pos+dir)-start_pos).normalized*0.1f,Color.blue);
	RaycastHit output_ray;
	// When nothing is hit, output_ray stays at its default with a null collider, which FixedUpdate
	// tests for.
	Physics.Raycast (start_pos,((start_pos+dir)-start_pos).normalized, out output_ray, dist);
	return output_ray;
	}//ray

}
