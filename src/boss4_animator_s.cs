/*
 * Forwards each of its four calls unchanged, by name, through SendMessage to the parent object
 * that Start caches, so calls on this child reach the parent's handlers.
 */
using UnityEngine;

public class boss4_animator_s : MonoBehaviour
{
    private GameObject mesh;
    // Start is called before the first frame update
    void Start()
    {
        mesh = transform.parent.gameObject;
    }

    void attack_now()
    {
        mesh.SendMessage("attack_now");
    }
    void attack_end()
    {
        mesh.SendMessage("attack_end");
    }
    void shot_now()
    {
        mesh.SendMessage("shot_now");
    }
    void event_step()
    {
        mesh.SendMessage("event_step");
    }
}
