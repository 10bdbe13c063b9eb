/*
 * Flies a launched bomb forward, accelerating to max_speed, and explodes on the first ray hit
 * ahead or on entering a pps_collider trigger. An explosion spawns exp, shakes gg's camera, sends
 * set_damage 50 to each enemy and chest in range, plays the explosion sound and removes the bomb.
 * The ray path uses a 3 unit radius and can send the big_bang unlock; the trigger path uses 4.5. A
 * bomb that never explodes removes itself after 1000 physics steps.
 */
using UnityEngine;

public class launcher_bomb_s : MonoBehaviour
{
 public GameObject exp;
	private GameObject gg;
    public GameObject mesh;
private float speed=0.05f;
    public float max_speed = 0.3f;
    private RaycastHit coll_ray;
    private GameObject[] all_enemy;
    private GameObject sound_controller;
    private sound_controller_s sound_controller_s;
    private int rel;

    // Use this for initialization
    void Start()
    {
        sound_controller = GameObject.Find("sound_controller");
        sound_controller_s = sound_controller.GetComponent<sound_controller_s>();
        gg = GameObject.Find("gg");
    }

    void FixedUpdate()
    {
        rel++;
        if (rel == 1000)
        {
            Destroy(gameObject);
        }
        mesh.transform.Rotate(10f, 10f, 10f);
        // Starting at 0.05 and rising 0.005 a step, speed reaches the default max_speed of 0.3
        // after about 50 steps.
        if (speed < max_speed)
        {
            speed += 0.005f;
        }
        transform.Translate(Vector3.forward * speed);
        // The short ray starts one unit behind the bomb and runs 0.3 along its heading; a miss
        // leaves coll_ray default, with a null collider.
        coll_ray = my_ray(transform.position - transform.forward, transform.forward, 0.3f);
        int count_enemy_touch = 0;
        if (coll_ray.collider != null)
        {
            	gg.SendMessage("camera_quake",1.5f);
		GameObject trash3=(GameObject)Instantiate(exp,coll_ray.point,exp.transform.rotation);
trash3.transform.Translate(-transform.forward * 1f);
all_enemy=GameObject.FindGameObjectsWithTag("enemy");
for(int i=0;i<all_enemy.Length;i++){
	if(Vector3.Distance(transform.position,all_enemy[i].transform.position)<3)
	{
		all_enemy[i].SendMessage ("set_damage",50);
        count_enemy_touch++;
	}
}
            // Five or more enemies caught in one blast send the big_bang unlock to the object
            // named ach_controller.
            if (count_enemy_touch >= 5)
            {
                GameObject.Find("ach_controller").SendMessage("unlock", "big_bang");
            }      
all_enemy=GameObject.FindGameObjectsWithTag("tag_chest");
for(int i=0;i<all_enemy.Length;i++){
	if(Vector3.Distance(transform.position,all_enemy[i].transform.position)<3)
	{
		all_enemy[i].SendMessage ("set_damage",50);
	}
}        
sound_controller_s.sound_play("sound_exp",transform.position);
Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "pps_collider")
        {
            gg.SendMessage("camera_quake", 1.5f);
            // The explosion is placed where the rocket is: coll_ray may hold no hit here.
            GameObject trash3 = (GameObject)Instantiate(exp, transform.position, exp.transform.rotation);
            trash3.transform.Translate(-transform.forward * 1f);
            all_enemy = GameObject.FindGameObjectsWithTag("enemy");
            for (int i = 0; i < all_enemy.Length; i++)
            {
                if (Vector3.Distance(transform.position, all_enemy[i].transform.position) < 4.5f)
                {
                    all_enemy[i].SendMessage("set_damage", 50);
                }
            }
            all_enemy = GameObject.FindGameObjectsWithTag("tag_chest");
            for (int i = 0; i < all_enemy.Length; i++)
            {
                if (Vector3.Distance(transform.position, all_enemy[i].transform.position) < 4.5f)
                {
                    all_enemy[i].SendMessage("set_damage", 50);
                }
            }
            sound_controller_s.sound_play("sound_exp", transform.position);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Casts a ray against a fixed layer mask and returns the hit, or a default RaycastHit when
    /// nothing is hit. (start_pos + dir - start_pos) is just dir, and the debug rays only show in
    /// the editor.
    /// </summary>
    private RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
    {
        Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized * dist, Color.white);
        Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized * 0.1f, Color.blue);
        RaycastHit coll = new RaycastHit();
        Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out coll, dist, -66565);
        return coll;
    }

}
