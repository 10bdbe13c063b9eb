/*
 * Animates one debris piece in two phases chosen by stop: first a tumbling hop that drifts 0.1
 * forward a step until it comes down near the ground, then a slowing spin and, after a random
 * wait, a sink below the floor before removal. Start randomizes hop strength, size, heading, mesh
 * orientation and the wait.
 */
using UnityEngine;

public class burned_piece_s : MonoBehaviour
{
 public GameObject mesh;
    private float grave;
    private float jump_power = 0.06f;
    private float scale;
    private int stop;
    private int rel1;
    private int rel2;
    private float sp = 10;
    private float need_rel;

    // Use this for initialization
    void Start()
    {
        jump_power = 0.06f + Random.value * 0.1f;
        scale = 0.5f + Random.value * 0.5f;
        transform.Rotate(0, Random.value * 360f, 0);
        transform.localScale = new Vector3(scale, scale, scale);
        mesh.transform.rotation = Quaternion.Euler(Random.value * 360, Random.value * 360, Random.value * 360);
        need_rel = Random.value * 100;
    }

    void FixedUpdate()
    {
        // The net rise per step is jump_power minus grave, and grave grows by 0.005 a step, so a
        // jump_power of 0.1 peaks after 20 steps.
        if (stop == 0)
        {
            grave += 0.005f;
            transform.position = new Vector3(transform.position.x, transform.position.y - grave, transform.position.z);
            transform.position = new Vector3(transform.position.x, transform.position.y + jump_power, transform.position.z);
            transform.Translate(Vector3.forward * 0.1f);
            mesh.transform.Rotate(10f, 10f, 10f);
            rel1++;
            // rel1 > 20 keeps a piece spawned below 0.15 from stopping at once.
            if (transform.position.y < 0.15f && rel1 > 20)
            {
                stop = 1;
            }
        }
        if (stop == 1)
        {
            rel2++;
            sp = Mathf.Lerp(sp, 0, 0.05f);
            mesh.transform.Rotate(sp, sp, sp);
            if (rel2 > 50f + need_rel)
            {
                // Sinking 0.01 a step from a landing height near 0.15 reaches -0.7 after about 85
                // steps.
                transform.position = new Vector3(transform.position.x, transform.position.y - 0.01f, transform.position.z);
                if (transform.position.y < -0.7f)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
