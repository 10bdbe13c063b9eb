/*
 * Drives a ball that first hovers and then homes in on the object named gg. Every fixed step it
 * shakes gg's camera, spins its distort child and deals 1 damage while within 3.5 units. del_me
 * swaps the ball for the ball_end object.
 */
using UnityEngine;

public class boss4_ball_s : MonoBehaviour
{
    public GameObject ball_distort;
    private GameObject gg;
    private int rel;
    public GameObject ball_end;
    private GameObject sound_controller;
    private sound_controller_s sound_controller_s;
    // Start is called before the first frame update
    void Start()
    {
        sound_controller = GameObject.Find("sound_controller");
        sound_controller_s = sound_controller.GetComponent<sound_controller_s>();
        gg = GameObject.Find("gg");
    }

    void FixedUpdate()
    {
        gg.SendMessage("camera_quake", 0.3f);
        rel++;
        // For the first 200 steps the ball stays in place. After that it moves 0.03 per step and
        // aims at gg's position raised by 1.5 (1 plus 0.5).
        if (rel > 200)
        {
            transform.Translate(Vector3.forward * 0.03f);
            transform.rotation = Quaternion.LookRotation((gg.transform.position + new Vector3(0, 1, 0)) - transform.position + new Vector3(0, 0.5f, 0));
        }
        ball_distort.transform.Rotate(20, 20, 20);
        if (Vector3.Distance(transform.position, gg.transform.position) < 3.5f)
        {
            gg.SendMessage("set_damage", 1);
        }
    }
    void del_me()
    {
        Instantiate(ball_end, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
