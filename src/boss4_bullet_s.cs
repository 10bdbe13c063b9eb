/*
 * Moves a bullet that aims at the object named gg for its first 15 fixed steps and then flies
 * straight on. It deals 10 damage every step while within 2 units and destroys itself at step 200.
 */
using UnityEngine;

public class boss4_bullet_s : MonoBehaviour
{
    public GameObject distort;
    private float speed;
    private int rel;
    private GameObject gg;
    private gg_s gg_s;
    // Start is called before the first frame update
    void Start()
    {
        gg = GameObject.Find("gg");
        gg_s = gg.GetComponent<gg_s>();
    }

    void FixedUpdate()
    {
        rel++;
        if (rel > 15)
        {
            // Speed starts at 0 and eases toward 0.3: 0.03 on the first moving step, then 0.057,
            // closing in on 0.3 without passing it.
            speed = Mathf.Lerp(speed, 0.3f, 0.1f);
            transform.Translate(Vector3.forward * speed);
        }
        else
        {
            transform.rotation = Quaternion.LookRotation((gg.transform.position)- transform.position+new Vector3(0,0.5f,0));
        }
        if (rel == 200)
        {
            Destroy(gameObject);
        }
        distort.transform.Rotate(20, 20, 20);
        if (Vector3.Distance(gg.transform.position, gameObject.transform.position) < 2)
        {
            gg.SendMessage("set_damage", 10);
        }
    }
}
