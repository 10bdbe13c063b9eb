/*
 * Ignores collisions with tagged scenery, gates, floors and terrain when spawned, and sends every
 * enemy a shock message. Each physics step it moves forward at a speed that decays toward zero,
 * spins its meshes and fades them after 30 steps. Once the speed falls below 1, it detaches its
 * smoke and destroys itself. While alive, trigger contacts damage enemies and chests and remove a
 * boss ball clone.
 */
using UnityEngine;

public class wave_s : MonoBehaviour
{
    private int i;
    private Rigidbody my_rigid;

    private GameObject[] all_pps;
    private GameObject[] all_walls;
    private Collider my_coll;
    private GameObject[] all_second_open, all_first_close;

    public GameObject mesh1, mesh2, distort;
    private Renderer rend1, rend2;

    /// <summary>
    /// Serves as both speed and lifetime. Each step keeps 95% of it, so 20 falls below 1 after
    /// about 59 fixed steps (20 × 0.95^59 ≈ 0.97).
    /// </summary>
    float impact_rel = 20;
    /// <summary>
    /// Lowered by 0.05 per step once the step counter passes 30. It reaches zero at step 50, before
    /// the speed cutoff ends the object.
    /// </summary>
    float alpha = 1;
    int rel = 0;

    public GameObject smoke;

    void Awake()
    {
        my_rigid = GetComponent<Rigidbody>();

        all_pps = GameObject.FindGameObjectsWithTag("pps_collider");
        all_walls = GameObject.FindGameObjectsWithTag("ignore_by_gg");
        all_second_open = GameObject.FindGameObjectsWithTag("tag_second_gate");
        all_first_close = GameObject.FindGameObjectsWithTag("tag_first_gate");
        my_coll = GetComponent<BoxCollider>();

        i = 0;
        // my_coll must be assigned before these loops. Each tagged object needs a Collider for
        // IgnoreCollision.
        while (i < all_pps.Length)
        {
            Physics.IgnoreCollision(my_coll, all_pps[i].GetComponent<Collider>());
            i++;
        }

        i = 0;
        while (i < all_walls.Length)
        {
            Physics.IgnoreCollision(my_coll, all_walls[i].GetComponent<Collider>());
            i++;
        }

        i = 0;
        while (i < all_second_open.Length)
        {
            Physics.IgnoreCollision(my_coll, all_second_open[i].GetComponent<Collider>());
            i++;
        }

        i = 0;
        while (i < all_first_close.Length)
        {
            Physics.IgnoreCollision(my_coll, all_first_close[i].GetComponent<Collider>());
            i++;
        }

        // Only the terrain that belongs to the loaded scene is looked up by name.
        if (Application.loadedLevelName == "scene4")
        {
            Physics.IgnoreCollision(my_coll, GameObject.Find("chapter4_terr").GetComponent<TerrainCollider>());
        }
        if (Application.loadedLevelName == "scene3")
        {
            Physics.IgnoreCollision(my_coll, GameObject.Find("chapter3_terr").GetComponent<TerrainCollider>());
        }
        if (Application.loadedLevelName == "scene2")
        {
            Physics.IgnoreCollision(my_coll, GameObject.Find("chapter2_terr").GetComponent<TerrainCollider>());
        }
        if (Application.loadedLevelName == "scene1")
        {
            GameObject[] allFloors = GameObject.FindGameObjectsWithTag("ch1_floor");
            i = 0;
            while (i < allFloors.Length)
            {
                Physics.IgnoreCollision(my_coll, allFloors[i].GetComponent<Collider>());
                i++;
            }
        }

        GameObject[] allEnemies = GameObject.FindGameObjectsWithTag("enemy");
        i = 0;
        while (i < allEnemies.Length)
        {
            // Reaches every enemy tagged at spawn time, whatever its distance, with the value 50.
            allEnemies[i].SendMessage("shock_now", 50);
            i++;
        }

        if (GameObject.Find("room_controller") != null)
        {
            Physics.IgnoreCollision(my_coll, GameObject.Find("room_controller").GetComponent<Collider>());
        }

        GameObject[] second_gates = GameObject.FindGameObjectsWithTag("tag_second_gate");
        i = 0;
        while (i < second_gates.Length)
        {
            Physics.IgnoreCollision(my_coll, second_gates[i].GetComponent<Collider>());
            i++;
        }

        GameObject[] first_gates = GameObject.FindGameObjectsWithTag("tag_first_gate");
        i = 0;
        while (i < first_gates.Length)
        {
            Physics.IgnoreCollision(my_coll, first_gates[i].GetComponent<Collider>());
            i++;
        }

        // Cached so the fade in FixedUpdate does not look the renderers up each step.
        rend1 = mesh1.GetComponent<Renderer>();
        rend2 = mesh2.GetComponent<Renderer>();


    }

    void FixedUpdate()
    {
        mesh1.transform.Rotate(0, 0, 12f);
        mesh2.transform.Rotate(0, 0, -5f);

        impact_rel = Mathf.Lerp(impact_rel, 0, 0.05f);

        // Velocity is overwritten each step, so other forces never change this object's path.
        my_rigid.velocity = transform.forward * impact_rel;

        distort.transform.Rotate(0, 0, 3f);

        rel++;

        if (rel > 30)
        {
            alpha -= 0.05f;

            // Reading .material gives this renderer its own material instance, so other objects
            // sharing the asset keep their tint.
            rend1.material.SetColor("_TintColor", new Color(0.4f, 0.4f, 0.4f, 0.4f * alpha));
            rend2.material.SetColor("_TintColor", new Color(0.4f, 0.4f, 0.4f, 0.4f * alpha));
        }

        if (impact_rel < 1)
        {
            // Unparenting keeps the smoke alive after this object is destroyed. The scale is reset
            // because it no longer inherits the parent's.
            smoke.transform.parent = null;
            smoke.transform.localScale = new Vector3(1, 1, 1);

            Destroy(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "enemy" || coll.tag == "tag_chest")
        {
            coll.SendMessage("set_damage", 100);
        }
        
        // Instantiated objects get "(Clone)" appended to their name, so this matches spawned
        // copies only.
        if (coll.name == "boss4_ball(Clone)")
        {
            coll.SendMessage("del_me");
        }


    }

}
