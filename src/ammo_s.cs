/*
 * Gives ammunition when the object named gg enters this pickup's trigger. type picks which of
 * gg_s's three ammo counters grows by add_this, capped at its maximum; then a pickup sound plays
 * and the pickup is destroyed.
 */
using UnityEngine;

public class ammo_s : MonoBehaviour
{
    public string type;
    public float add_this;
 private gg_s gg_s;
    private GameObject sound_controller;
    private sound_controller_s sound_controller_s;

    // Use this for initialization
    void Start()
    {
        gg_s = GameObject.Find("gg").GetComponent<gg_s>();
        sound_controller = GameObject.Find("sound_controller");
        sound_controller_s = sound_controller.GetComponent<sound_controller_s>();
    }

    void FixedUpdate()
    {

    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.name == "gg")
        {
            // A full counter leaves the pickup in place to be taken later, and a type matching
            // none of these strings never gives anything. Example: ammo3 8, max 10, add_this 5
            // gives 13, clamped to 10.
            if (type == "launcher" && gg_s.ammo3 < gg_s.max_ammo3)
            {
                gg_s.ammo3 += add_this;
                if (gg_s.ammo3 > gg_s.max_ammo3) { gg_s.ammo3 = gg_s.max_ammo3; }
                sound_controller_s.sound_play("sound_pickup", transform.position);
                Destroy(gameObject);
            }

            if (type == "plasm" && gg_s.ammo2 < gg_s.max_ammo2)
            {
                gg_s.ammo2 += add_this;
                if (gg_s.ammo2 > gg_s.max_ammo2) { gg_s.ammo2 = gg_s.max_ammo2; }
                sound_controller_s.sound_play("sound_pickup", transform.position);
                Destroy(gameObject);
            }

            if (type == "machinegun" && gg_s.ammo4 < gg_s.max_ammo4)
            {
                gg_s.ammo4 += add_this;
                if (gg_s.ammo4 > gg_s.max_ammo4) { gg_s.ammo4 = gg_s.max_ammo4; }
                sound_controller_s.sound_play("sound_pickup", transform.position);
                Destroy(gameObject);
            }

        }
    }
}
