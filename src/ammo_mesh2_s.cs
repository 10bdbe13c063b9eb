/*
 * Animates a pickup's mesh in place. It spins about the vertical axis, bobs 0.1 up and down around
 * its start height, and sits 0.05 off its start point on the side away from the gg object.
 */
using UnityEngine;

public class ammo_mesh2_s : MonoBehaviour
{
 private float start_y;
    private float angle;
    private float new_y;
    private Vector2 centr;
    private GameObject gg;
    private float add_x;
    private float add_z;
    private float arc_angle;
    private float rot;

	// Use this for initialization
	void Start () {
        start_y = transform.position.y;
        centr.x = transform.position.x;
        centr.y = transform.position.z;
        gg = GameObject.Find("gg");
	}

    void FixedUpdate()
    {
        rot += 3;
        transform.localRotation= Quaternion.Euler(0,rot,0);
        // At 0.04 radians a step, one bob cycle takes about 157 physics steps.
        angle += 0.04f;
        new_y = Mathf.Cos(angle) * 0.1f;
        // The offset is rebuilt each step from the stored centre, so it follows gg's direction
        // without drifting.
        arc_angle = Mathf.Atan2(gg.transform.position.z - centr.y, gg.transform.position.x - centr.x);
        add_x = Mathf.Cos(arc_angle) * -0.05f;
        add_z = Mathf.Sin(arc_angle) * -0.05f;
        transform.position = new Vector3(centr.x + add_x, start_y + new_y, centr.y + add_z);
    }
}
