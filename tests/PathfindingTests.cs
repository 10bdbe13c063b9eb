using System.Linq;
using UnityEngine;
using Xunit;

// The pathfinding grid (grid_creator_s, pps_obj_s, cell_s).
public class PathfindingTests : SceneTest {

	// Stands in for an enemy: tells its pps_obj_s to walk to the target each step.
	class walker : MonoBehaviour {
		public GameObject target;
		void FixedUpdate(){ GetComponent<pps_obj_s>().move_to_target(target, 0.05f); }
	}

	// A wall across column 4 from the ring up to row 5; row 6 is the gap.
	static readonly Vector2[] wall = Enumerable.Range(1, 5).Select(y => new Vector2(4, y)).ToArray();

	[Fact]
	public void pathfinding_grid(){
		grid_creator_s grid = null;
		GameObject agent = null, target = null;
		Host.Build(() => {
			grid = Grid.room(8, 1, Grid.ring(8, wall));
			target = new GameObject("target");
			target.transform.position = new Vector3(3.5f, 0.5f, 5.5f);
			target.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
			agent = new GameObject("agent");
			agent.transform.position = new Vector3(1.5f, 0.5f, 1.5f);
			agent.transform.rotation = Quaternion.LookRotation(new Vector3(2, 0, 4));
			agent.AddComponent<pps_obj_s>();
			agent.AddComponent<walker>().target = target;
		});
		int lines = Debug.lines.Count;
		Host.Frame();
		// build_colliders: the outer columns and the wall (joined to the ring below it) as vertical runs,
		// the lone ring cells of rows 0 and 7 as three horizontal runs.
		Host.Frame();
		var walls = grid.colliders.transform.Cast<Transform>().ToList();
		Assert.Equal(6, walls.Count);
		var box = walls.Single(w => w.position.x == 4).GetComponentInChildren<BoxCollider>().bounds;
		Assert.Equal(new Vector3(4, 0, 0), box.min);
		Assert.Equal(new Vector3(5, 2, 6), box.max);
		Assert.True(GameObject.Find("start_point") == null);

		// get_free_coord: a free cell's centre.
		Assert.Equal(64 - 28 - 5, grid.free_cell_count);
		for (int i = 0; i < 20; i++){
			Vector2 c = grid.get_free_coord();
			Assert.Equal(new Vector2(0.5f, 0.5f), c - new Vector2((int)c.x, (int)c.y));
			Assert.NotEqual(1, grid.grid_array[(int)c.x, (int)c.y]);
		}

		// A target in sight: straight at it, off the cell centres.
		for (int i = 0; i < 150 && Vector3.Distance(agent.transform.position, target.transform.position) > 0.75f; i++){
			Host.Frame();
			Vector3 p = agent.transform.position;
			Assert.True(Mathf.Abs((p.x - 1.5f) * 2 - (p.z - 1.5f)) < 0.01f, "off the line at " + p);
		}
		Assert.True(Vector3.Distance(agent.transform.position, target.transform.position) <= 0.75f);

		// Moved behind the wall (the owner forces a new look, as enemy6_s does): round through the gap.
		target.transform.position = new Vector3(6.5f, 0.5f, 2.5f);
		agent.GetComponent<pps_obj_s>().force_intervals();
		float top = 0;
		for (int i = 0; i < 600 && Vector3.Distance(agent.transform.position, target.transform.position) > 0.75f; i++){
			Host.Frame();
			Vector3 p = agent.transform.position;
			if (p.x > 3.9f && p.x < 5.1f) Assert.True(p.z > 5.9f, "in the wall at " + p);
			top = System.Math.Max(top, p.z);
		}
		Assert.True(Vector3.Distance(agent.transform.position, target.transform.position) <= 0.75f);
		Assert.True(top > 6);
		Assert.DoesNotContain(Debug.lines.Skip(lines), l => l.Contains("Exception"));
	}

	// A winding grid with no blocked border, 130 x 32: walls on the odd columns up to 127, open at the
	// top and the bottom by turns. The way from cell (0, 0) to (129, 31) runs along the grid's edges
	// and takes more than 2000 waypoints.
	[Fact]
	public void edges_and_long_paths(){
		var walls = Enumerable.Range(0, 64).SelectMany(k => Enumerable.Range(0, 32)
			.Where(y => y != (k % 2 == 0 ? 31 : 0)).Select(y => new Vector2(2 * k + 1, y))).ToArray();
		grid_creator_s grid = null;
		GameObject agent = null;
		Host.Build(() => {
			grid = Grid.room(130, 1, walls);
			grid.size_y = 32;
			var target = new GameObject("target");
			target.transform.position = new Vector3(129.5f, 0.5f, 31.5f);
			agent = new GameObject("agent");
			agent.transform.position = new Vector3(0.5f, 0.5f, 0.5f);
			agent.AddComponent<pps_obj_s>();
			agent.AddComponent<walker>().target = target;
		});
		int lines = Debug.lines.Count;
		Host.Frame();
		grid.object_x = grid.object_y = 0;
		grid.target_x = 129;
		grid.target_y = 31;
		var path = grid.get_path();
		Assert.True(path.Count > 2000);
		Assert.All(path, p => Assert.True(p.x > 0 && p.x < 130 && p.y > 0 && p.y < 32, "off the grid at " + p));

		// The agent takes the way up the first column.
		Host.Frames(200);
		Vector3 at = agent.transform.position;
		Assert.True(at.x < 1 && at.z > 5, "at " + at);
		Assert.DoesNotContain(Debug.lines.Skip(lines), l => l.Contains("Exception"));
	}

	static GameObject box(string name, int layer, Vector3 centre, Vector3 size){
		var g = new GameObject(name) { layer = layer };
		g.transform.position = centre;
		g.AddComponent<BoxCollider>().size = size;
		return g;
	}
	static Color colour(grid_creator_s grid, int x, int y){
		var cell = grid.GetComponentsInChildren<cell_s>().Single(c => c.pos_x == x && c.pos_y == y);
		return cell.plane.GetComponent<Renderer>().material.color;
	}

	// Setup mode (release off): F8 shows the grid camera, the mouse paints cells, fill_by_colliders
	// blocks the cells under layer-8 colliders, and convert_array follows the grid.
	[Fact]
	public void grid_setup_mode(){
		grid_creator_s grid = null;
		Camera main = null;
		Host.Build(() => {
			grid = Grid.room(6, 1, Grid.ring(6), release: false, build_colliders: false);
			grid.wall = Host.Prefab(new GameObject("wall"));
			grid.walls_set = new GameObject("walls_set");
			main = new GameObject("main_camera") { tag = "MainCamera" }.AddComponent<Camera>();
			var tall = new Vector3(0.6f, 3, 1.6f);
			box("rock", 8, new Vector3(3.5f, 5, 2), tall);
			box("target_obj", 8, new Vector3(2.5f, 5, 4), tall);
			box("crate", 0, new Vector3(1.5f, 5, 4), tall);
		});
		int lines = Debug.lines.Count;
		Host.Frames(2);
		Assert.Equal(36, grid.GetComponentsInChildren<cell_s>().Length);
		Assert.Equal(new Color(1, 0, 0, 0.4f), colour(grid, 0, 3));
		Assert.Equal(new Color(1, 1, 1, 0.4f), colour(grid, 1, 2));

		Host.Key(KeyCode.F8, true);
		Host.Frame();
		var cam = GameObject.Find("pps_camera(Clone)").GetComponent<Camera>();
		Assert.True(!main.enabled && cam.enabled && cam.orthographic);
		Assert.Equal(new Vector3(3, 10, 3), cam.transform.position);

		Vector3 v = cam.WorldToViewportPoint(new Vector3(1.5f, 0, 2.5f));
		Host.MouseAt(v.x * Screen.width, v.y * Screen.height);
		Host.Mouse(0, true);
		Host.Frame();
		Assert.Equal(1, grid.grid_array[1, 2]);
		Assert.Equal(new Color(1, 0, 0, 0.4f), colour(grid, 1, 2));
		Assert.Equal(21, grid.fill_count);
		Assert.Contains(new Vector2(1, 2), grid.convert_array.Take(grid.fill_count));
		Host.Mouse(0, false);
		Host.Mouse(1, true);
		Host.Frame();
		Assert.Equal(0, grid.grid_array[1, 2]);
		Assert.Equal(20, grid.fill_count);
		Host.Mouse(1, false);

		Host.Key(KeyCode.F8, false);
		Host.Frame();
		Assert.True(main.enabled && cam == null);

		grid.fill_by_colliders = true;
		Host.Frames(110);
		Assert.False(grid.fill_by_colliders);
		Assert.Equal(1, grid.grid_array[3, 1]);
		Assert.Equal(1, grid.grid_array[3, 2]);
		Assert.Equal(0, grid.grid_array[2, 3]);
		Assert.Equal(0, grid.grid_array[1, 3]);
		Assert.Equal(22, grid.fill_count);
		Assert.Equal(new Color(1, 0, 0, 0.4f), colour(grid, 3, 2));

		// A free cell in column 0: create_walls turns a wall to each of its blocked sides.
		grid.grid_array[0, 3] = 0;
		grid.create_walls = true;
		Host.Frame();
		Assert.Equal(2, grid.walls_set.transform.Cast<Transform>().Count(w => w.position.x == 0.5f && w.position.z == 3.5f));

		// Grown to 46 x 46 and all blocked: convert_array takes the 2116 cells.
		grid.size_x = grid.size_y = 46;
		Host.Frame();
		for (int x = 0; x < 46; x++)
			for (int y = 0; y < 46; y++) grid.grid_array[x, y] = 1;
		Host.Frame();
		Assert.Equal(2116, grid.fill_count);
		Assert.Equal(new Vector2(45, 45), grid.convert_array[2115]);
		Assert.DoesNotContain(Debug.lines.Skip(lines), l => l.Contains("Exception"));
	}
}
