/*
 * Moves a spike forward each fixed step and probes 1 unit ahead with a ray. Hitting gg deals
 * damage scaled by difficulty and destroys the spike. Hitting a pps_collider-tagged object or
 * layer 14 stops it and starts a fade-out. Start shakes gg's camera once, and spike_eff spawns on
 * the second step and again on impact.
 */
using UnityEngine;

public class boss_dog_spike_s : MonoBehaviour
{
    public GameObject mesh;
    private GameObject gg;
    private RaycastHit coll_ray;
    private int stop;
    public GameObject spike_eff;
    private int rel;
    public Material hide_mat;
    private int rel2;
    private Renderer my_rend;
    private gg_s gg_s;
    public float speed = 0.05f;
    private float alpha = 1;
    // Start is called before the first frame update
    void Start()
    {
        gg = GameObject.Find("gg");
        gg.SendMessage("camera_quake", 0.3f);
        gg_s = gg.GetComponent<gg_s>();
        my_rend = mesh.GetComponent<Renderer>();
    }

    void FixedUpdate()
    {
        rel++;
        // rel equals 2 on the second FixedUpdate, one step after spawning.
        if (rel == 2)
        {
            Instantiate(spike_eff, transform.position, transform.rotation);
        }
        if (stop == 0)
        {
            transform.Translate(Vector3.forward * speed);
            coll_ray = my_ray(transform.position, transform.forward, 1);
            if (coll_ray.collider != null)
            {
                // Damage is 10, 15 or 20 for diff_level 1, 2 or 3. Any other level deals nothing,
                // but the spike is still destroyed.
                if (coll_ray.collider.name == "gg")
                {
                    if (gg_s.diff_level == 1)
                    {
                        coll_ray.collider.SendMessage("set_damage", 10);
                    }
                    if (gg_s.diff_level == 2)
                    {
                        coll_ray.collider.SendMessage("set_damage", 15);
                    }
                    if (gg_s.diff_level == 3)
                    {
                        coll_ray.collider.SendMessage("set_damage", 20);
                    }
                    Destroy(gameObject);
                }
                // Destroy takes effect after this step, so this check still runs on a gg hit.
                // Setting stop ends all further movement and probing.
                if (coll_ray.collider.tag == "pps_collider" || coll_ray.collider.gameObject.layer == 14)
                {
                    Instantiate(spike_eff, transform.position, transform.rotation);
                    stop = 1;
                    rel2 = 1;
                }
            }
        }
        // The step after impact swaps in hide_mat. Each later step sets a grey colour with alpha
        // lowered by 0.01, so the spike is destroyed after about 100 steps.
        if (rel2 > 0)
        {
            rel2++;
            if (rel2 == 2)
            {
                my_rend.material = hide_mat;
            }
            else
            {
                my_rend.material.SetColor("_Color", new Color(0.3f, 0.3f, 0.3f, alpha));
                alpha -= 0.01f;
                if (alpha < 0)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Returns the first hit within dist along dir normalized, with a null collider when nothing is
    /// hit. It uses the default layer mask.
    /// </summary>
    RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
    {
        Debug.DrawRay(start_pos, ((start_pos + dir) - start_pos).normalized * dist, Color.white);
        Debug.DrawRay(start_pos, ((start_pos + dir) - start_pos).normalized * 0.1f, Color.blue);
        RaycastHit ray;
        Physics.Raycast(start_pos, ((start_pos + dir) - start_pos).normalized, out ray, dist);
        return ray;
    }
}
