using System.Linq;
using UnityEngine;
using Xunit;

// A level's chain of rooms (Rooms.cs) with the player (Level.cs), and loading a checkpoint.
public class RoomTests : SceneTest {

	// Two rooms; each spawns two of type 0 and one of type 1, at most one of each at a time.
	static gg_s level(){ return Level.build("scene1", () => Rooms.build(2, new[] { 2, 1 }, new[] { 1, 1 })); }
	static GameObject[] enemies(){ return GameObject.FindGameObjectsWithTag("enemy"); }
	static void kill_all(){ foreach (var e in enemies()) Object.Destroy(e); }
	static void no_exceptions(int from){ Assert.DoesNotContain(Debug.lines.Skip(from), l => l.Contains("Exception")); }

	[Fact]
	public void rooms_and_checkpoints(){
		int line = Debug.lines.Count;
		PlayerPrefs.SetFloat("CW4_mode", 2);
		var gg = level();
		Host.Frames(3);
		Assert.True(GameObject.Find("room0") != null && GameObject.Find("room1") == null);

		// Room 0: its waves come at its enemy points; the exit opens once the last one is cleared.
		gg.transform.position = new Vector3(0, 0.9f, 10);
		Host.Frames(12);
		var wave = enemies().OrderBy(e => e.name).ToArray();
		Assert.Equal(new[] { "enemy0", "enemy1" }, wave.Select(e => e.name));
		Assert.All(wave, e => Assert.True(e.transform.position.z == 13 && System.Math.Abs(e.transform.position.x) == 3 && e.transform.position.y == 0.5f));
		kill_all();
		Host.Frames(13);   // one tick still goes by on the old count before the next wave
		Assert.Equal("enemy0", enemies().Single().name);
		Assert.True(GameObject.Find("second").transform.position.y == 1.3f && GameObject.Find("room1") == null);
		kill_all();
		Host.Frames(63);
		Assert.Equal(3.5f, GameObject.Find("second").transform.position.y, 1);
		Assert.Equal(3.5f, GameObject.Find("first_close").transform.position.y, 1);
		var arrow = GameObject.Find("arrow").transform;
		var cross = GameObject.Find("cross").transform;
		Assert.True(cross.root.name == "room1" && GameObject.Find("room0") != null);
		Assert.True(Vector3.Angle(-arrow.up, cross.position - arrow.position) < 1);

		// Room 1: the checkpoint, the heal (difficulty 2: 50 hp and a roar charge), the entry gate shuts.
		gg.hp = 40; gg.cry_count = 1; gg.ammo = 4; gg.ammo2 = 20; gg.weapon_earned2 = 1; gg.energy = 10;
		GameObject.Find("coin_count").GetComponent<coin_count_s>().count = 42;
		gg.transform.position = new Vector3(0, 0.9f, 30);
		Host.Frames(2);
		Assert.True(gg.hp == 90 && gg.cry_count == 2 && gg.energy == 100);
		Assert.Equal(new float[] { 1, 0, 0.9f, 28, 4, 20, 200, 999, 0, 1, 0, 0, 42, 1, 1 },
			new[] { "room_for_load", "x", "y", "z", "ammo1", "ammo2", "ammo3", "ammo4", "weapon_earned1", "weapon_earned2",
				"weapon_earned3", "weapon_earned4", "souls", "cry", "save" }.Select(k => PlayerPrefs.GetFloat("CW4_" + k)));
		Assert.Equal("scene1", PlayerPrefs.GetString("CW4_scene"));
		Assert.False(arrow.gameObject.activeSelf);
		Host.Frames(40);
		Assert.Equal(1.3f, GameObject.Find("first_close").transform.position.y, 1);
		Assert.True(GameObject.Find("room0") == null && GameObject.Find("cross") == null);
		Assert.All(enemies(), e => Assert.Equal(33, e.transform.position.z));
		Assert.Equal(2, enemies().Length);
		no_exceptions(line);
	}

	// The player stands restored at the room 1 checkpoint that the prefs hold, with only room 1 shown.
	static void restored(){
		var gg = Level.gg;
		Assert.True(gg.transform.position.x == 0 && gg.transform.position.z == 28);
		Assert.True(GameObject.Find("room0") == null && GameObject.Find("room1") != null);
		Assert.True(gg.ammo == 4 && gg.ammo2 == 20 && gg.ammo3 == 7 && gg.ammo4 == 300 && gg.cry_count == 1);
		Assert.True(gg.weapon_earned1 == 0 && gg.weapon_earned2 == 1 && gg.weapon_earned3 == 0 && gg.weapon_earned4 == 1);
		Assert.Equal(42, GameObject.Find("coin_count").GetComponent<coin_count_s>().count);
		Assert.True(PlayerPrefs.GetFloat("CW4_now_loading") == 0 && PlayerPrefs.GetFloat("CW4_again") == 0);
	}

	[Fact]
	public void load_and_continue(){
		int line = Debug.lines.Count;
		PlayerPrefs.SetString("CW4_scene", "scene1");
		foreach (var (key, value) in new[] { ("room_for_load", 1f), ("x", 0), ("y", 0.9f), ("z", 28), ("ammo1", 4), ("ammo2", 20),
				("ammo3", 7), ("ammo4", 300), ("weapon_earned2", 1), ("weapon_earned4", 1), ("souls", 42), ("cry", 1) })
			PlayerPrefs.SetFloat("CW4_" + key, value);
		var gg = level();   // not loading: a fresh start in room 0
		Host.Frames(2);
		Assert.True(gg.transform.position.z == 0 && gg.cry_count == 3 && GameObject.Find("room1") == null);

		var load = MenuScene.widget<load_game_s>(null, "load", "Load", 0).gameObject;
		Host.Frames(10);   // its entry animation, before it takes clicks
		MenuScene.click(load);
		Host.Frames(2);
		Assert.NotSame(gg, Level.gg);
		restored();

		// Dead: the Restart button that gg_s puts up loads the checkpoint again.
		Level.gg.hp = 0; Level.gg.ammo = 1;
		GameObject.Find("coin_count").GetComponent<coin_count_s>().count = 0;
		Host.Frames(105);
		gg = Level.gg;
		MenuScene.click(GameObject.Find("button_restart(Clone)"));
		Host.Frames(2);
		Assert.NotSame(gg, Level.gg);
		restored();
		no_exceptions(line);
	}
}
