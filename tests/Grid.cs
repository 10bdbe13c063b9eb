using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A room's pathfinding grid, built in code as a room scene would hold it: a grid_creator_s
/// object tagged "tag_pps" whose convert_array has a blocked outer ring, its start_point, the
/// `colliders` holder and the my_collider prefab (corner pivot, a child tagged "pps_collider"
/// with Renderer and box). With release off it also gets the grid_cell and pps_camera prefabs.
/// </summary>
public static class Grid {
	// convert_array data: the outer ring of a size x size grid, then the given cells.
	public static Vector2[] ring(int size, params Vector2[] inner){
		var list = new List<Vector2>();
		for (int x = 0; x < size; x++)
			for (int y = 0; y < size; y++)
				if (x == 0 || y == 0 || x == size - 1 || y == size - 1) list.Add(new Vector2(x, y));
		list.AddRange(inner);
		return list.ToArray();
	}

	// A 10-unit square, corner at the pivot, as the cell and collider prefabs are modelled.
	static GameObject square(string name, Transform parent, float height){
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		var box = g.AddComponent<BoxCollider>();
		box.center = new Vector3(5, height / 2, 5);
		box.size = new Vector3(10, height, 10);
		return g;
	}

	public static grid_creator_s room(int size, float cell_size, Vector2[] blocked, bool release = true, bool build_colliders = true){
		var g = new GameObject("grid") { tag = "tag_pps" };
		var grid = g.AddComponent<grid_creator_s>();
		grid.release = release;
		grid.build_colliders = build_colliders;
		grid.cell_size = cell_size;
		grid.size_x = grid.size_y = size;
		grid.collider_height = 2;
		System.Array.Copy(blocked, grid.convert_array, blocked.Length);
		grid.fill_count = blocked.Length;
		grid.start_point = new GameObject("start_point");
		grid.colliders = new GameObject("colliders");

		var coll = new GameObject("my_collider");
		var wall = square("wall", coll.transform, 1);
		wall.tag = "pps_collider";
		wall.AddComponent<MeshRenderer>().enabled = false;
		grid.my_collider = Host.Prefab(coll);
		if (release) return grid;

		var cell = square("grid_cell", null, 1);
		cell.GetComponent<BoxCollider>().isTrigger = true;
		cell.AddComponent<Rigidbody>().isKinematic = true;
		var plane = new GameObject("plane");
		plane.transform.parent = cell.transform;
		plane.transform.localPosition = new Vector3(5, 0, 5);
		plane.AddComponent<MeshRenderer>();
		cell.AddComponent<cell_s>().plane = plane;
		grid.grid_cell = Host.Prefab(cell);
		var cam = new GameObject("pps_camera");
		cam.AddComponent<Camera>();
		grid.pps_camera = Host.Prefab(cam);
		return grid;
	}
}
