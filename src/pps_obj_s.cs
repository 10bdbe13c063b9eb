/*
 * Steers this object toward a target across the nearest grid_creator_s grid. On the first
 * FixedUpdate, pps_init picks the tagged grid whose centr is closest on XZ and caches its geometry
 * and counters. On each call, move_to_target raycasts to the target every ray_interval calls. If
 * the target is in direct view, the object steers straight at it. If something else blocks the
 * ray, the object periodically requests a path from grid_creator_s and follows its waypoints,
 * jumping ahead when a ray finds the way clear. force_intervals makes the counters fire again.
 */
using UnityEngine;
using System.Collections.Generic;

public class pps_obj_s : MonoBehaviour {

List<Vector2> path_arr = new List<Vector2>();
Vector2 [] curr_arr = new Vector2[2000];
/// <summary>
/// last_x of -1 means no usable target cell, which blocks path requests.
/// </summary>
int last_x = -1, last_y = -1;
float pos_x, pos_y;

public grid_creator_s grid_creator_s;
public float update_interval = 100f;
public float last_coord_update = 100f;
public float ray_interval = 50f;
public float min_dist_from_cell = 0.7f;
public float rot_speed = 0.1f;
public float min_dist = 0.7f;

GameObject target;
float target_x, target_y;

int i, i2;

private float coord_upd;
float to_path_x, to_path_y;

int count, curr_element;
float dist_x, dist_y;

RaycastHit ray_to_target;
public bool randomly_start;
public bool dynamical_update;
private float last_coord_rel;
private float ray_rel;

RaycastHit diag_ray;
private int forward_numb = 3;
/// <summary>
/// While f_p is 0, one lookahead skip is allowed. It is reset to 0 only by a path refresh with
/// diagonal set.
/// </summary>
private int f_p = 1;

private float grid_pos_x, grid_pos_y;
private float grid_size_x, grid_size_y;
private float cell_size;
private float dist;
/// <summary>
/// Starting at 198 makes the first distance-based interval update happen on the second call.
/// </summary>
private int dist_rel = 198;
private float base_coord_update;
private int one_init;

public bool diagonal = true;

public bool debug_ray;
float dist_to_target;

public int ignore_layer_number;

private void FixedUpdate () {
	if (one_init == 0) {
		one_init = 1;
		pps_init();
	}
}

private void pps_init () {
	GameObject[] curr;
	curr = GameObject.FindGameObjectsWithTag ("tag_pps");

	float curr_res = 0f;
	float curr_min = 0f;
	for (i = 0; i < curr.Length; ++i) {
		grid_creator_s curr_my = curr[i].GetComponent("grid_creator_s") as grid_creator_s;
		curr_res = Vector3.Distance(curr_my.centr, new Vector3 (transform.position.x, 0f, transform.position.z));

		// Seeding one above the first distance guarantees the first grid is picked. With no tagged
		// objects, the assigned grid is kept.
		if (i == 0) {
			curr_min = curr_res + 1f;
		}
		if (curr_res < curr_min) {
			curr_min = curr_res;
			grid_creator_s = curr_my;
		}
	}

	grid_pos_x = grid_creator_s.transform.position.x;
	grid_pos_y = grid_creator_s.transform.position.z;
	grid_size_x = grid_creator_s.size_x;
	grid_size_y = grid_creator_s.size_y;
	cell_size = grid_creator_s.cell_size;
	base_coord_update = update_interval;
	// A fraction of a cell becomes world units, for example 0.7 × cell size 2 = 1.4.
	min_dist_from_cell = grid_creator_s.cell_size * min_dist_from_cell;

	if (randomly_start) {
		// Random.value in [0,1] gives offsets from -1 to interval−1, which spreads the ray and
		// path work of many objects over different calls.
		coord_upd = Mathf.Ceil (Random.value * update_interval - 1f);
		last_coord_rel = Mathf.Ceil (Random.value * last_coord_update - 1f);
		ray_rel = Mathf.Ceil (Random.value * ray_interval - 1f);
	}
	else {
		// With these values, the first call raycasts, and the coordinate and path updates fire on
		// the second call because they use a strict >.
		coord_upd = update_interval - 1f;
		last_coord_rel = last_coord_update - 1f;
		ray_rel = ray_interval - 1f;
	}
}

RaycastHit pps_ray;

private RaycastHit my_ray (Vector3 start_pos, Vector3 dir) {

	if (debug_ray) {
		Debug.DrawRay (start_pos, dir - start_pos, Color.white);
		Debug.DrawRay (start_pos, (dir - start_pos)*0.1f, Color.blue);
	}
	// With a layer set, the ray is capped at dist_to_target and ignores that layer. Otherwise it
	// has unlimited length and hits all layers. dir is a point, not a direction.
	if (ignore_layer_number != 0) {
		Physics.Raycast (start_pos,
						dir - start_pos,
						out pps_ray,
						dist_to_target, ~(1 << ignore_layer_number));
	}
	else {
		Physics.Raycast (start_pos,
						dir - start_pos,
						out pps_ray);
	}
	
	return pps_ray;
}

public void move_to_target (GameObject my_target, float moving_speed) {
	ray_rel++;
	if (ray_rel == ray_interval) {
		ray_rel = 0;
		dist_to_target = Vector3.Distance (transform.position, my_target.transform.position);
		ray_to_target = my_ray (transform.position, my_target.transform.position);
	}

	if (dynamical_update) {
		dist_rel++;
		if (dist_rel == 200) {
			dist_rel = 0;
			// Farther targets lengthen the refresh period. For example, 10 units × cell size 2
			// adds 20 to the base interval.
			dist = Vector3.Distance (transform.position, my_target.transform.position)*cell_size;
			update_interval = base_coord_update + (int) dist;
		}
	}

	// If the last ray hit nothing, this call does not move the object.
	if (ray_to_target.collider != null) {
		if (ray_to_target.collider.name != my_target.name) {

			last_coord_rel++;
			if (last_coord_rel > last_coord_update) {
				last_coord_rel = 0f;
				// World to grid: with x at 7.5, grid x at 0 and cell size 2, the result is 3.75,
				// which gives column 3.
				target_x = (my_target.transform.position.x - grid_pos_x) / cell_size;
				target_y = (my_target.transform.position.z - grid_pos_y) / cell_size;
				
				// Only free cells inside the grid replace the target cell, so otherwise the
				// previous one is kept.
				if ((target_x >= 0f) && (target_x < grid_size_x) && (target_y >= 0f) && (target_y < grid_size_y) && (grid_creator_s.grid_array[(int)target_x, (int) target_y] != 1)) {
					last_x = (int)target_x;
					last_y = (int)target_y;
				}				
			}

			coord_upd++;
			if (coord_upd > update_interval) {
				coord_upd = 0f;
				pos_x = (transform.position.x - grid_pos_x) / cell_size;
				pos_y = (transform.position.z - grid_pos_y) / cell_size;
				
				if (diagonal) {
					f_p = 0;
				}
				
				// The lower bound is checked in world units because the int cast would turn small
				// negatives into 0.
				if ((transform.position.x < grid_pos_x) || (pos_x >= grid_size_x) || (transform.position.z < grid_pos_y) || (pos_y >= grid_size_y) || (grid_creator_s.grid_array[(int)pos_x, (int) pos_y] == 1)) {
					print ("Incorrect position for: " + gameObject.name);
					last_x = -1;
				}

				if (last_x != -1) {
					// get_path reads these four fields, so they must be set before the call.
					grid_creator_s.target_x = last_x;
					grid_creator_s.target_y = last_y;
					grid_creator_s.object_x = (int)pos_x;
					grid_creator_s.object_y = (int)pos_y;
					path_arr = grid_creator_s.get_path();

					count = 0;
					curr_element = 0;
					// Reversed so index 0 is the first waypoint; curr_arr grows to fit the path.
					if (curr_arr.Length < path_arr.Count) curr_arr = new Vector2[path_arr.Count];
					for (i = 0; i < path_arr.Count; ++i) {
						curr_arr[i] = path_arr [path_arr.Count - 1 - i];
						++count;
					}
				}
			}

			if (count > 0) {
				if ((pos_x != last_x) || (pos_y != last_y)) {
					// Turning aims at the waypoint picked on the previous call, since to_path is
					// updated below.
					transform.rotation = Quaternion.Slerp (transform.rotation, 
						Quaternion.LookRotation (new Vector3(to_path_x, transform.position.y, to_path_y) - transform.position), rot_speed);

					// Waypoints are compared with world XZ positions, so get_path must return
					// world coordinates.
					dist_x = Mathf.Abs (transform.position.x - curr_arr[curr_element].x);
					dist_y = Mathf.Abs (transform.position.z - curr_arr[curr_element].y);
					
					// The waypoint advances only when it is within min_dist_from_cell on both
					// axes, and never past the last one.
					if ((dist_x < min_dist_from_cell) && (dist_y < min_dist_from_cell) && (curr_element < (count-1))) {
						++curr_element;
					}
					
					to_path_x = curr_arr[curr_element].x;
					to_path_y = curr_arr[curr_element].y;
					
					// A ray as long as forward_numb cells is cast toward the waypoint forward_numb
					// steps ahead. If it hits nothing, the object jumps to that waypoint and no
					// further skip is allowed until the next refresh.
					if ((f_p == 0) && (curr_element + forward_numb < count)) {
						diag_ray = my_ray2 (transform.position, new Vector3(curr_arr[curr_element + forward_numb].x, 0f, curr_arr[curr_element + forward_numb].y) - transform.position,
											 cell_size * forward_numb);
						if (diag_ray.collider == null) {
							f_p = 1;
							curr_element = curr_element + forward_numb;
						}
					}

					transform.Translate ( Vector3.forward * moving_speed);					
				}
				else {
					transform.Translate ( Vector3.forward * moving_speed);
				}
			}
			else {
				// dist_to_target dates from the last ray refresh, so stopping within min_dist uses
				// that older distance.
				if (dist_to_target > min_dist) {
					transform.rotation = Quaternion.Slerp (transform.rotation, 
						Quaternion.LookRotation (new Vector3(my_target.transform.position.x, transform.position.y, my_target.transform.position.z) - transform.position), rot_speed);
					
					transform.Translate ( Vector3.forward * moving_speed);
				}
			}
		}
		else {
			if (dist_to_target > min_dist) {
				transform.rotation = Quaternion.Slerp (transform.rotation, 
						Quaternion.LookRotation (new Vector3(my_target.transform.position.x, transform.position.y, my_target.transform.position.z) - transform.position), rot_speed);
					
				transform.Translate ( Vector3.forward * moving_speed);
			}
		}
	}
}



RaycastHit my_ray2 (Vector3 start_pos, Vector3 dir, float dist) {

	if (debug_ray) {
		// start_pos + dir − start_pos is just dir. The ray has no layer mask.
		Debug.DrawRay (start_pos, (start_pos + dir - start_pos).normalized*dist, Color.white);
		Debug.DrawRay (start_pos, (start_pos + dir - start_pos).normalized*0.1f, Color.blue);
	}

	RaycastHit curr;
	Physics.Raycast (start_pos, (start_pos + dir - start_pos).normalized, out curr, dist);
	return curr;
}

public void force_intervals() {
	// The next call raycasts at once, and the target and path refresh on the call after that.
	coord_upd = update_interval - 1f;
	last_coord_rel = last_coord_update - 1f;
	ray_rel = ray_interval - 1f;
}

}
