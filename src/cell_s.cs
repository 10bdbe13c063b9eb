/*
 * One cell of a grid. It reads and writes grid_creator_s.grid_array at (pos_x, pos_y) and paints
 * its plane red for 1 and white for 0. Start paints with the cell's own alpha, while every later
 * repaint uses grid_creator_s.cell_alpha. Update applies the grid's border and clear flags, mouse
 * input edits the cell while the setup key is held, and trigger contacts mark it blocked.
 */
using UnityEngine;

public class cell_s : MonoBehaviour {
	public grid_creator_s grid_creator_s;
	public float pos_x, pos_y;
	public GameObject plane;
	private Renderer my_renderer;
	private int rel;
	public float alpha;
	private BoxCollider my_collider;
	int collider_verefy;
	
	int one_redraw1, one_redraw2;

	// Use this for initialization
	void Start () {
		my_renderer = plane.GetComponent("Renderer") as Renderer;
		my_collider = GetComponent("BoxCollider") as BoxCollider;
		
		// pos_x and pos_y are truncated to array indices, so they must lie inside the grid.
		if (grid_creator_s.grid_array[(int) pos_x, (int) pos_y] == 1) {
			my_renderer.material.SetColor("_Color", new Color (1f, 0f, 0f, alpha));
		}
		else {
			my_renderer.material.SetColor("_Color", new Color (1f, 1f, 1f, alpha));
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (grid_creator_s.auto_border) {
			// Exact float comparison with the edges means positions must be whole numbers.
			if ((pos_x == grid_creator_s.size_x-1) || (pos_x == 0f) || (pos_y == grid_creator_s.size_y - 1) || (pos_y == 0f)) {
				grid_creator_s.grid_array[(int) pos_x, (int) pos_y] = 1;
				
				redraw_cell ();
			}
		}
		// This runs after the border step, so with both flags set, border cells end at 0.
		if (grid_creator_s.clear_all) {
			grid_creator_s.grid_array[(int) pos_x, (int) pos_y] = 0;
				
			redraw_cell ();
		}
	}
	
	void OnMouseOver () {
		if (Input.GetKey (grid_creator_s.setup_key)) {
			if (Input.GetMouseButton(0)) {
				one_redraw1 = 0;
				one_redraw2 = 0;
				
				grid_creator_s.grid_array[(int) pos_x, (int) pos_y] = 1;
		
				my_renderer.material.SetColor("_Color", new Color (1f, 0f, 0f, grid_creator_s.cell_alpha));
			}
			// If both buttons are held, this branch runs second, so the cell ends at 0.
			if (Input.GetMouseButton(1)) {
				one_redraw1 = 0;
				one_redraw2 = 0;
				
				grid_creator_s.grid_array[(int) pos_x, (int) pos_y] = 0;
		
				my_renderer.material.SetColor("_Color", new Color (1f, 1f, 1f, grid_creator_s.cell_alpha));
			}
		}
	}
	
	void redraw_cell () {
		if (grid_creator_s.grid_array[(int) pos_x, (int) pos_y] == 1) {
			my_renderer.material.SetColor("_Color", new Color (1f, 0f, 0f, grid_creator_s.cell_alpha));
		}
		else {
			my_renderer.material.SetColor("_Color", new Color (1f, 1f, 1f, grid_creator_s.cell_alpha));
		}
	}

	void OnTriggerStay (Collider coll) {

		if (grid_creator_s.fill_by_colliders) {
			// Layer-8 objects other than one named "target_obj" set the cell to 1. Nothing here
			// sets it back.
			if ((coll.gameObject.layer == 8) && (coll.gameObject.name != "target_obj")) {
				grid_creator_s.grid_array[(int) pos_x, (int) pos_y] = 1;
				my_renderer.material.SetColor("_Color", new Color (1f, 0f, 0f, grid_creator_s.cell_alpha));
			}
		}
	}
}
