/*
 * Spawns ten copies of burned_piece at its own position and rotation once, when it starts, and
 * does nothing afterwards.
 */
using UnityEngine;

public class base_exp_s : MonoBehaviour
{
 public GameObject burned_piece;
    private int i;

    // Use this for initialization
    void Start()
    {
        for (i = 0; i < 10; i++)
        {
            Instantiate(burned_piece, transform.position, transform.rotation);
        }
    }

    void FixedUpdate()
    {

    }
}
