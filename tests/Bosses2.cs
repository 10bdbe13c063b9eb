using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Boss rooms for bosses 3 and 4 on top of Level: a room root "roomN" holding its pathfinding grid
/// (Grid), a "room_controller" (boss_room) whose trigger the player walks into, and what the room
/// needs (level_controller, cross, entry gate, arrow); the boss HUD ("boss_flask" with boss_hp_s,
/// "boss_scaler", "Body_blood" 0-2); the boss with its mesh child (Animator, the relay and clip_s)
/// and its prefabs. Build it inside Level.build's extra; enter() walks the player in.
/// </summary>
public static class Bosses2 {
	public static room_controller_s room;
	public static boss_hp_s flask;
	public static GameObject scaler;

	public static GameObject obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null){
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}
	static GameObject fx(string name){ return Host.Prefab(obj(name)); }
	static T trigger<T>(GameObject g, Vector3 size, Vector3 center = default) where T : Component {
		var box = g.AddComponent<BoxCollider>();
		(box.isTrigger, box.size, box.center) = (true, size, center);
		g.AddComponent<Rigidbody>().isKinematic = true;
		return g.AddComponent<T>();
	}

	// A size x size room of 2-unit cells with its corner at (x, z); the trigger fills the inside.
	static void room_at(int number, float x, float z, int size){
		var grid = Grid.room(size, 2, Grid.ring(size));
		grid.gameObject.name = "room" + number;
		grid.transform.position = new Vector3(x, 0, z);
		var rc = obj("room_controller", size, 0, size, grid.transform);
		rc.AddComponent<MeshRenderer>();
		var box = rc.AddComponent<BoxCollider>();
		(box.isTrigger, box.size) = (true, new Vector3(size * 2 - 4, 4, size * 2 - 4));
		room = rc.AddComponent<room_controller_s>();
		room.boss_room = true;
		room.restore_point = fx("restore_point");
		obj("cross", size, 0, 4, grid.transform).AddComponent<cross_s>().del_eff = fx("cross_eff");
		var gate = obj("gate", size, 0, -1, grid.transform);
		gate.AddComponent<gate_s>();
		obj("first_close", 0, 0, 0, gate.transform).tag = "tag_first_gate";
		obj("arrow");
		obj("level_controller").AddComponent<level_controller_s>();
		flask = obj("boss_flask").AddComponent<boss_hp_s>();
		scaler = obj("boss_scaler");
		foreach (var n in new[] { "Body_blood", "Body_blood1", "Body_blood2" }) obj(n).AddComponent<MeshRenderer>();
	}

	// The boss root (tag "enemy", a box down to its feet, foot below the pivot, and a rigidbody)
	// and its mesh child; the fields every boss has are filled.
	static T boss<T, R>(string name, Vector3 at, float yaw, float foot, string clips) where T : MonoBehaviour where R : Component {
		var g = obj(name, at.x, at.y, at.z);
		g.tag = "enemy";
		g.transform.rotation = Quaternion.Euler(0, yaw, 0);
		var box = g.AddComponent<BoxCollider>();
		(box.size, box.center) = (new Vector3(1.5f, 2.5f, 1.5f), new Vector3(0, 1.25f - foot, 0));
		g.AddComponent<Rigidbody>();
		dynamic b = g.AddComponent<T>();
		b.mesh = mesh<R>(g.transform, clips);
		b.room_controller = room.gameObject;
		b.white = new Texture2D { name = "white" };
		b.black = new Texture2D { name = "black" };
		b.chapter = fx("chapter");
		b.boss_end_eff = fx("boss_end_eff");
		b.under_blood = fx("under_blood");
		b.hp = 100;
		return (T)b;
	}
	static GameObject mesh<R>(Transform parent, string clips) where R : Component {
		var m = obj("mesh", 0, 0, 0, parent);
		m.AddComponent<Animator>();
		m.AddComponent<R>();
		m.AddComponent<clip_s>().events = clips;
		return m;
	}

	public static boss3_s boss3(){
		room_at(9, -10, 10, 10);
		var b = boss<boss3_s, boss3_animator_s>("boss3", new Vector3(0, 0, 24), 180, 1.88f,
			"attack 10 impact1,attack 40 impact2,attack 70 impact3,attack 99 attack_end,jump 20 now_jump");
		b.gameObject.AddComponent<pps_obj_s>();
		b.boss_first_eff = fx("boss_first_eff");
		var trail = obj("trail");   // an after-image: its mesh with an Animator and a renderer
		var tm = obj("mesh", 0, 0, 0, trail.transform);
		tm.AddComponent<Animator>();
		tm.AddComponent<MeshRenderer>();
		trail.AddComponent<boss3_trail_s>().mesh = tm;
		b.my_trail = Host.Prefab(trail);
		b.bullet_pos = obj("bullet_pos", 0, 1, 1, b.transform);
		var bullet = obj("boss3_bullet");
		var bs = trigger<boss3_bullet_s>(bullet, Vector3.one * 0.4f);
		(bs.mesh, bs.exp) = (obj("mesh", 0, 0, 0, bullet.transform), fx("bullet_exp"));
		b.boss3_bullet = Host.Prefab(bullet);
		var ray = obj("boss3_ray");   // a beam 10 high rising from under the floor
		trigger<boss3_ray_s>(ray, new Vector3(1, 10, 1), new Vector3(0, 5, 0)).floor_eff = obj("floor_eff", 0, 0, 0, ray.transform);
		b.ray = Host.Prefab(ray);
		obj("centr_obj", 0, 1.88f, 20);
		float[,] perch = { { -7, 13 }, { 7, 13 }, { -7, 27 }, { 7, 27 } };
		for (int i = 0; i < 4; i++){
			obj("boss3_point" + (i + 1), perch[i, 0], 0, perch[i, 1]).tag = "boss3_point";
			obj("target" + (i + 1), perch[i, 0] * 1.2f, 4, perch[i, 1] + (i < 2 ? -1 : 1));
		}
		return b;
	}

	// Boss 4 on its throne, behind its barrier, in a room with a floor of its own.
	public static boss4_s boss4(){
		room_at(10, 12, 112, 20);
		obj("chapter4_terr", 32, -0.5f, 132).AddComponent<TerrainCollider>().size = new Vector3(40, 1, 40);
		var seat = new Vector3(31.986f, 1.688f, 132.554f);
		obj("throne_point", seat.x, seat.y, seat.z);
		var barrier = obj("boss_barrier", seat.x, seat.y, seat.z);
		barrier.tag = "enemy";
		barrier.AddComponent<BoxCollider>().size = Vector3.one * 4;
		barrier.AddComponent<MeshRenderer>();
		barrier.AddComponent<boss_barrier_s>();
		for (int i = 0; i < 3; i++) obj("dog_point" + (i + 1), 26 + i * 6, 0, 128 - (i % 2) * 3);
		var b = boss<boss4_s, boss4_animator_s>("boss4", seat, 79.476f, 1.42f,
			"attack 20 attack_now,attack 40 attack_end,attack_fire 50 shot_now");
		b.GetComponent<Rigidbody>().isKinematic = true;   // its script alone moves it, through its barrier
		foreach (var n in new[] { "head", "armor_part", "arm", "sword2" })
			typeof(boss4_s).GetField(n).SetValue(b, obj(n, 0, 1, 0, b.transform));
		b.dog = dog();
		b.create_eff = fx("create_eff");
		var bullet = obj("boss4_bullet");
		bullet.AddComponent<boss4_bullet_s>().distort = obj("distort", 0, 0, 0, bullet.transform);
		b.bullet = Host.Prefab(bullet);
		var ball = obj("boss4_ball");
		var bs = ball.AddComponent<boss4_ball_s>();
		(bs.ball_distort, bs.ball_end) = (obj("distort", 0, 0, 0, ball.transform), fx("ball_end"));
		b.ball = Host.Prefab(ball);
		return b;
	}

	// The dog prefab: rises, runs, bites (start_attack, attack_event1, attack_end), spikes.
	static GameObject dog(){
		var d = obj("boss_dog");
		d.tag = "enemy";
		var box = d.AddComponent<BoxCollider>();   // it rises through the floor and sinks back
		(box.size, box.isTrigger) = (new Vector3(0.8f, 1, 1.2f), true);
		var rb = d.AddComponent<Rigidbody>();
		(rb.useGravity, rb.mass) = (false, 100);
		d.AddComponent<pps_obj_s>();
		var s = d.AddComponent<boss_dog_s>();
		s.mesh = mesh<boss_dog_animator_s>(d.transform, "attack 1 start_attack,attack 10 attack_event1,attack 30 attack_end,spike 10 spike_now");
		(s.blood_exp, s.coin, s.coin_need, s.coin_percent) = (fx("blood_exp"), fx("coin"), 3, 100);
		var spike = obj("spike");
		var ss = spike.AddComponent<boss_dog_spike_s>();
		ss.mesh = obj("mesh", 0, 0, 0, spike.transform);
		ss.mesh.AddComponent<MeshRenderer>();
		(ss.spike_eff, ss.hide_mat) = (fx("spike_eff"), new Material((Shader)null) { name = "hide" });
		s.spike = Host.Prefab(spike);
		return Host.Prefab(d);
	}

	public static GameObject enter(float x, float z){
		Level.gg.transform.position = new Vector3(x, 0.9f, z);
		Host.Frame();
		return room.gameObject;
	}

	// Runs frames until done() holds; false if it did not within max frames.
	public static bool until(Func<bool> done, int max){
		for (int i = 0; i < max; i++){
			if (done()) return true;
			Host.Frame();
		}
		return done();
	}
}

/// <summary>
/// Plays the animation events of the clips as Unity would: `events` lists "state frame event"
/// entries; while the Animator is in that state, the event is sent to this object at that frame
/// of each 100-frame loop (reaching the relay, which forwards it to the parent).
/// </summary>
public class clip_s : MonoBehaviour {
	public string events = "";
	string last;
	int t;
	void FixedUpdate(){
		string s = GetComponent<Animator>().state;
		if (s != last){ last = s; t = 0; }
		t++;
		foreach (var e in events.Split(',').Select(e => e.Split(' ')))
			if (e[0] == s && t % 100 == int.Parse(e[1])) SendMessage(e[2]);
	}
}
