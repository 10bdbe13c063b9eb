using System.Linq;
using UnityEngine;
using Xunit;
using static Level;

// Bosses 1 and 2 in a level with the player (Level.cs, Bosses.cs).
public class Boss12Tests : SceneTest {

	static float bar => GameObject.Find("boss_scaler").transform.localScale.y;
	static string clip => GameObject.Find("music_controller").GetComponent<AudioSource>().clip.name;
	// Runs frames until done (at most max).
	static void until(System.Func<bool> done, int max){
		for (int i = 0; i < max && !done(); i++) Host.Frame();
	}

	[Fact]
	public void boss1(){
		PlayerPrefs.SetFloat("CW4_mode", 2);
		room_controller_s room = null; boss1_s boss = null; boss1_column_s column = null;
		var gg = Level.build("scene1", () => {
			Grid.room(10, 2, Grid.ring(10));
			room = Bosses.room();
			boss = Bosses.boss1(room.gameObject, new Vector3(0, 0, 2.5f));
			column = Bosses.column(new Vector3(1, 1.25f, 2.5f));
		});
		var anim = boss.mesh.GetComponent<Animator>();
		var flask = GameObject.Find("boss_flask").transform;
		Host.Frames(20);
		Assert.Equal(Vector3.zero, flask.localPosition);   // asleep until the fight starts
		room.start_fight = 1;                               // as the room's trigger does
		Host.Frames(650);
		Assert.Equal(2f, PlayerPrefs.GetFloat("CW4_clear"));
		Assert.True(Vector3.Distance(flask.localPosition, new Vector3(0.77f, -0.14f, 0.82f)) < 0.01f);
		Assert.True(boss.transform.position.y >= 1.25f && boss.GetComponent<Collider>().enabled);   // risen
		Host.Frames(2);
		Assert.Equal("attack", anim.state);                 // the player stands within 3 units
		boss.mesh.SendMessage("attack_event1");             // the strike's clip event
		Assert.Equal(70, gg.hp);
		boss.mesh.SendMessage("attack_end");

		// It cries 500 steps into the chase; two cries turn it to the column: shake, grab, aim, throw.
		Host.Frames(500);
		Assert.Equal("cry", anim.state);
		boss.mesh.SendMessage("end_cry");
		boss.mesh.SendMessage("end_cry");
		Host.Frames(60);
		Assert.Equal("shake", anim.state);
		Assert.Equal(1, count("column_eff(Clone)"));        // on_eff started the shake effect
		gg.transform.position = new Vector3(0, 0.9f, -6);
		Host.Frames(450);
		Assert.Equal("throw", anim.state);
		Assert.Equal("hand_bone", column.transform.parent.name);
		Assert.Equal(2, count("column_eff(Clone)"));
		boss.mesh.SendMessage("event_throw");
		Assert.Null(column.transform.parent);
		Host.Frames(5);
		Assert.Equal(0, count("colum_rock(Clone)"));        // in flight
		Host.Frames(60);
		Assert.True(column == null);                        // reached the player, broke up and went
		Assert.Equal(40, gg.hp);
		Assert.Equal(10, count("colum_rock(Clone)"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("boss1_column"));
		boss.mesh.SendMessage("end_throw");
		Host.Frames(300);
		Assert.Equal(0, count("colum_rock(Clone)"));        // the rocks rested, sank and went

		// Shots lower hp (50 / 18 on difficulty 2) and the bar follows.
		for (int i = 0; i < 18; i++) boss.SendMessage("set_damage", 50f);
		Host.Frame();
		Assert.Equal(50, boss.hp, 0);
		Assert.Equal(boss.hp / 100, bar, 3);
		for (int i = 0; i < 20; i++) boss.SendMessage("set_damage", 50f);
		Host.Frames(160);
		Assert.Equal("end", anim.state);
		Assert.Equal("finish_mus", clip);
		Host.Frames(600);
		Assert.Equal(3f, PlayerPrefs.GetFloat("CW4_clear"));
		Assert.Equal(1, count("chapter(Clone)"));
		until(() => Application.loadedLevelName == "chapter_select", 600);
		Assert.Equal("chapter_select", Application.loadedLevelName);
		Assert.DoesNotContain(Debug.lines, l => l.Contains("Exception") || l.Contains("Error"));
	}

	// A boss 1 bullet landing at the player's feet meets the player and the floor plane in one step:
	// it bursts and hurts (30 on difficulty 2) once.
	[Fact]
	public void boss1_bullet_at_the_feet(){
		PlayerPrefs.SetFloat("CW4_mode", 2);
		GameObject bullet = null;
		var gg = Level.build("scene1", () => {
			Bosses.obj("low_plane").AddComponent<BoxCollider>().size = new Vector3(20, 0.04f, 20);
			bullet = Bosses.obj("boss1_bullet");
			bullet.AddComponent<BoxCollider>().isTrigger = true;
			bullet.AddComponent<Rigidbody>().isKinematic = true;
			var s = bullet.AddComponent<boss1_bullet_s>();
			s.mesh = Bosses.obj("mesh", bullet.transform);
			s.exp = Host.Prefab(new GameObject("boss_bullet_exp"));
			s.acid = Host.Prefab(new GameObject("acid"));
			Host.Prefab(bullet);
		});
		var b = Object.Instantiate(bullet, new Vector3(0, 30, 0), Quaternion.identity);
		Host.Frames(31);                                    // hits count from the 31st step
		b.transform.position = new Vector3(0, 0.1f, 0);
		Host.Frame();
		Assert.True(b == null);
		Assert.Equal(70, gg.hp);
		Assert.Equal(1, count("boss_bullet_exp(Clone)"));
	}

	[Fact]
	public void boss2(){
		PlayerPrefs.SetFloat("CW4_mode", 2);
		room_controller_s room = null; boss2_s boss = null;
		var gg = Level.build("scene2", () => {
			Grid.room(10, 2, Grid.ring(10)).name = "room7";
			room = Bosses.room();
			boss = Bosses.boss2(room.gameObject, new Vector3(0, 0, 3));
		});
		var anim = boss.mesh.GetComponent<Animator>();
		System.Action away = () => { gg.transform.position = new Vector3(30, 0.9f, -30); gg.hp = 100; };
		Host.Frames(10);
		room.start_fight = 1;
		Host.Frames(500);                                   // the rise out of the ground
		Assert.Equal(4f, PlayerPrefs.GetFloat("CW4_clear"));
		Assert.True(GameObject.Find("boss_flask").transform.localPosition.x > 0.7f);
		Assert.Equal(100, gg.hp);
		Host.Frame();
		Assert.Equal(80, gg.hp);                            // contact within 4 units
		away();

		// The leap: a volley of 20 spikes at the player; one that meets the player hurts.
		Host.Frames(164);
		var spikes = Object.FindObjectsOfType<boss2_bullet_s>();
		Assert.Equal(20, spikes.Length);
		until(() => spikes.Any(b => b != null && b.transform.position.y < 4), 200);
		var spike = spikes.First(b => b != null && b.transform.position.y < 4).transform;
		var ahead = spike.forward * ((spike.position.y - 0.9f) / -spike.forward.y);
		gg.transform.position = spike.position + ahead;    // stands where it comes down
		until(() => spike == null, 20);
		Assert.True(spike == null && gg.hp <= 80);
		away();

		// Under the ground it chases; passing under the player hurts.
		until(() => boss.transform.position.y < -3.4f, 200);
		Host.Frames(10);
		gg.transform.position = new Vector3(boss.transform.position.x, 0.9f, boss.transform.position.z);
		Host.Frame();
		Assert.Equal(80, gg.hp);
		away();

		// Hits lower hp and the bar, but outside the roll it cannot die.
		boss.SendMessage("set_damage", 130f);
		Host.Frame();
		Assert.Equal(90, boss.hp, 3);
		Assert.Equal(0.9f, bar, 3);
		boss.SendMessage("set_damage", 5000f);
		Host.Frame();
		Assert.Equal(1, boss.hp);
		until(() => anim.state == "roll", 1200);
		Host.Frames(60);
		boss.SendMessage("set_damage", 50f);
		Host.Frame();
		Assert.True(boss == null);                          // handed over to boss2_end_s
		Assert.Equal(5f, PlayerPrefs.GetFloat("CW4_clear"));
		Assert.Equal(1, count("boss2_end(Clone)"));
		Assert.Equal(15, count("boss2_piece(Clone)"));
		Host.Frames(150);
		Assert.Equal("finish_mus", clip);
		Host.Frames(800);
		Assert.Equal(1, count("chapter(Clone)"));
		Assert.Equal(0, count("boss2_piece(Clone)"));       // the debris flew, rested, sank and went
		until(() => Application.loadedLevelName == "chapter_select", 600);
		Assert.Equal("chapter_select", Application.loadedLevelName);
		Assert.DoesNotContain(Debug.lines, l => l.Contains("Exception") || l.Contains("Error"));
	}
}
