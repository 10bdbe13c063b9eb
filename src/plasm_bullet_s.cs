using UnityEngine;

/// <summary>
/// The plasma bolt that gg_s fires (weapon 2), aimed at what its ray met and parented to the
/// player. Each step it flies along its forward and casts its ray over the step ahead, with the mask
/// of gg_s's own shot ray; what it meets first ends it, and an enemy or chest met gets set_damage 10:
/// one plasma shot is worth ten machinegun rounds (every refill in red_keeper_s and begin_s gives a
/// tenth as much plasma as machinegun ammo), the ten 1-damage pellets of a full shotgun blast, one
/// common enemy's 10 hp, and a fifth of a rocket's 50. Unspent, it goes after 200 steps (100 units,
/// the reach of gg_s's aiming ray).
/// </summary>
public class plasm_bullet_s : MonoBehaviour {

	public float speed = 0.5f;
	private RaycastHit coll_ray;
	private int rel;

	void FixedUpdate () {
		rel++;
		if (rel == 200) {
			Destroy(gameObject);
		}
		coll_ray = my_ray(transform.position, transform.forward, speed);
		if (coll_ray.collider != null) {
			if (coll_ray.collider.tag == "enemy" || coll_ray.collider.tag == "tag_chest") {
				coll_ray.collider.SendMessage("set_damage", 10);
			}
			Destroy(gameObject);
		} else {
			transform.Translate(Vector3.forward * speed);
		}
	}

	RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist) {
		RaycastHit hit;
		Physics.Raycast(start_pos, dir.normalized, out hit, dist, -336901);
		return hit;
	}
}
