using UnityEngine;

/// <summary>
/// Boss 1 and boss 2 built in code as their rooms hold them, for a Level scene: the health bar
/// (boss_scaler, boss_flask), the blood bands, the boss with its Animator child and its prefabs
/// (effects are empty objects; debris prefabs have their `mesh` child), and boss 1's column.
/// Call them from Level.build's `extra`, so their fields are set before Awake.
/// </summary>
public static class Bosses {
	public static GameObject obj(string name, Transform parent = null, Vector3 pos = default){
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.transform.localPosition = pos;
		return g;
	}
	static GameObject eff(string name){ return Host.Prefab(new GameObject(name)); }
	// A debris or bullet prefab: its script with the `mesh` child that it spins.
	static GameObject with_mesh<T>(string name) where T : MonoBehaviour {
		var g = new GameObject(name);
		var mesh = obj("mesh", g.transform);
		mesh.AddComponent<MeshRenderer>();
		typeof(T).GetField("mesh").SetValue(g.AddComponent<T>(), mesh);
		return g;
	}

	// The room's controller, kept disabled: a boss reads only its start_fight, which the room's
	// trigger sets to 1 when the player walks in. Plus the bar and blood bands found by name.
	public static room_controller_s room(){
		var r = obj("room_controller").AddComponent<room_controller_s>();
		r.enabled = false;
		obj("boss_scaler");
		obj("boss_flask").AddComponent<boss_hp_s>();
		foreach (var n in new[] { "Body_blood", "Body_blood1", "Body_blood2" })
			obj(n).AddComponent<MeshRenderer>();
		return r;
	}

	// Root tagged "enemy" with a kinematic body and a box; the Animator child gets the relay.
	static GameObject root(string name, Vector3 pos, out GameObject mesh){
		var g = obj(name, null, pos);
		g.tag = "enemy";
		g.AddComponent<Rigidbody>().isKinematic = true;
		g.AddComponent<BoxCollider>().size = new Vector3(1.5f, 3, 1.5f);
		mesh = obj("mesh", g.transform);
		mesh.AddComponent<Animator>();
		return g;
	}

	public static boss1_s boss1(GameObject room_controller, Vector3 pos){
		var g = root("boss1", pos, out var mesh);
		mesh.AddComponent<boss1_animator_s>();
		obj("hand_bone", mesh.transform, new Vector3(0.8f, 2, 0.5f));
		var b = g.AddComponent<boss1_s>();
		g.AddComponent<pps_obj_s>();
		b.hp = 100;
		b.mesh = mesh;
		b.room_controller = room_controller;
		b.boss_first_eff = eff("boss_first_eff");
		b.boss_end_eff = eff("boss_end_eff");
		b.under_blood = eff("under_blood");
		b.chapter = eff("chapter");
		b.white = new Texture2D(); b.black = new Texture2D();
		return b;
	}

	// A column tagged boss1_column with its MeshCollider and receiver, as boss1_s grabs it.
	public static boss1_column_s column(Vector3 pos){
		var g = obj("column", null, pos);
		g.tag = "boss1_column";
		g.AddComponent<MeshCollider>();
		var c = g.AddComponent<boss1_column_s>();
		c.shake_eff = eff("column_eff");
		c.colum_rock = Host.Prefab(with_mesh<colum_rock_s>("colum_rock"));
		return c;
	}

	public static boss2_s boss2(GameObject room_controller, Vector3 pos){
		var g = root("boss2", pos, out var mesh);
		var b = g.AddComponent<boss2_s>();
		b.hp = 100;
		b.mesh = mesh;
		b.room_controller = room_controller;
		b.eff_sphere = obj("eff_sphere", g.transform);
		b.rot_obj = obj("rot_obj", g.transform);
		b.earth_piece = Host.Prefab(with_mesh<boss2_earth_piece_s>("earth_piece"));
		b.earth_piece_small = Host.Prefab(with_mesh<boss2_earth_piece_s>("earth_piece_small"));
		b.hole = eff("hole");
		b.boss_first_eff = eff("boss_first_eff");
		b.boss_end_eff = eff("boss_end_eff");
		var spike = with_mesh<boss2_bullet_s>("boss2_bullet");
		spike.GetComponent<boss2_bullet_s>().spike_eff = eff("spike_eff");
		spike.GetComponent<boss2_bullet_s>().hide_mat = new Material((Shader)null);
		b.bullet = Host.Prefab(spike);
		b.boss2_piece = Host.Prefab(with_mesh<boss2_piece_s>("boss2_piece"));
		var end = new GameObject("boss2_end").AddComponent<boss2_end_s>();
		end.white = new Texture2D(); end.black = new Texture2D();
		end.chapter = eff("chapter");
		end.under_blood = eff("under_blood");
		b.boss2_end = Host.Prefab(end.gameObject);
		return b;
	}
}
