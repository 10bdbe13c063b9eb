using System.Linq;
using UnityEngine;
using Xunit;
using static Bosses2;

// Boss 3, boss 4 and its dogs, with the boss bar (boss_hp_s) and barrier.
public class Boss34Tests : SceneTest {
	public Boss34Tests(){ PlayerPrefs.SetFloat("CW4_mode", 1); from = Debug.lines.Count; }

	int from;   // this test's log lines start here
	bool logged(string text){ return Debug.lines.Skip(from).Any(l => l.Contains(text)); }
	static int hurt;   // hits taken by the player; it is healed after each, so it never dies
	static bool heal(){
		if (Level.gg.hp < 100) hurt++;
		Level.gg.hp = 100;
		return false;
	}
	static bool found(string name){ return GameObject.Find(name) != null; }

	[Fact]
	public void boss3(){
		boss3_s b = null;
		var gg = Level.build("scene3", () => b = Bosses2.boss3());
		var anim = b.mesh.GetComponent<Animator>();
		Host.Frames(20);
		Assert.Equal(0, b.first_rel);   // asleep until the player enters the room
		enter(0, 16);
		Assert.Equal(1, room.start_fight);
		Host.Frames(60);
		Assert.True(flask.transform.localPosition.z > 0.7f);   // the bar slid in
		Assert.Equal(6f, PlayerPrefs.GetFloat("CW4_clear"));
		Assert.True(until(() => anim.state == "walk", 700));
		Assert.InRange(b.transform.position.y, 1.87f, 1.9f);

		// strikes: the lunges hurt the player and leave after-images in the strike's pose
		hurt = 0;
		Assert.True(until(() => heal() || hurt > 1, 400));
		Assert.StartsWith("attack", GameObject.Find("trail(Clone)").GetComponentInChildren<Animator>().state);

		// the leap: it walks to the nearest perch, leaps onto its target and fires volleys
		Assert.True(until(() => heal() || found("boss3_bullet(Clone)"), 2000));
		Assert.False(found("trail(Clone)"));   // the after-images faded and went
		Assert.Contains(new[] { 1, 2, 3, 4 }, i => Vector3.Distance(GameObject.Find("target" + i).transform.position, b.transform.position) < 0.4f);
		hurt = 0;
		Assert.True(until(() => heal() || anim.state == "jump", 700));
		Assert.True(hurt > 0);
		// the jump to the perch nearest the player, then the slam where the player stands
		hurt = 0;
		Assert.True(until(() => heal() || anim.state == "attack", 400));
		Assert.True(hurt > 0);
		Assert.True(Vector3.Distance(b.transform.position, gg.transform.position) < 2);

		// the hit lowers the bar
		b.SendMessage("set_damage", 100);
		Host.Frame();
		Assert.Equal(1 - 100 / 18f / 100, scaler.transform.localScale.y, 3);

		// the ray bursts from the centre: 24 rays a burst; while they go on the boss cannot die
		Assert.True(until(() => heal() || anim.state == "ray", 2500));
		Assert.True(Vector3.Distance(b.transform.position, GameObject.Find("centr_obj").transform.position) <= 2.3f);
		hurt = 0;
		Assert.True(until(() => heal() || found("boss3_ray(Clone)"), 200));
		Assert.Equal(24, Object.FindObjectsOfType<boss3_ray_s>().Length);
		for (int i = 0; i < 20; i++) b.SendMessage("set_damage", 100);
		Assert.Equal(1f, b.hp);
		Assert.True(until(() => heal() || anim.state != "ray", 800));
		Assert.True(hurt > 0);

		// death: the fade, CW4_clear 7 and the chapter banner, then chapter_select
		b.SendMessage("set_damage", 100);
		Assert.True(until(() => found("chapter(Clone)"), 800));
		Assert.Equal(7f, PlayerPrefs.GetFloat("CW4_clear"));
		Assert.True(until(() => Application.loadedLevelName == "chapter_select", 600));
		Assert.False(logged("Exception") || logged("no receiver"));
	}

	static GameObject[] dogs(){ return GameObject.FindGameObjectsWithTag("enemy").Where(e => e.name == "boss_dog(Clone)").ToArray(); }
	static bool wave_gone(){ foreach (var d in dogs()) d.SendMessage("set_damage", 10); return dogs().Length == 0; }

	[Fact]
	public void boss4(){
		boss4_s b = null;
		var gg = Level.build("scene4", () => b = Bosses2.boss4());
		var anim = b.mesh.GetComponent<Animator>();
		enter(32, 120);
		Host.Frames(30);
		Assert.Equal("sit", anim.state);
		Assert.True(flask.transform.localPosition.z > 0.7f);
		Assert.Equal(8f, PlayerPrefs.GetFloat("CW4_clear"));   // raised as the fight starts

		// on the throne: a shot at it hits the barrier, which flashes; a blast by tag leaves it whole
		Physics.Raycast(gg.transform.position + Vector3.up * 0.5f, b.transform.position - gg.transform.position, out RaycastHit hit);
		Assert.Equal("boss_barrier", hit.collider.name);
		hit.collider.SendMessage("set_damage", 1);
		b.SendMessage("set_damage", 50);
		Host.Frame();
		Assert.Equal(0.38f, hit.collider.GetComponent<Renderer>().material.GetColor("_TintColor").a, 3);
		Assert.Equal(100f, b.hp);

		// two waves of three dogs at the dog points; when both are gone it leaves the throne
		Assert.True(until(() => dogs().Length == 3, 200));
		Assert.Equal(GameObject.Find("dog_point1").transform.position.x, dogs()[0].transform.position.x);
		Assert.True(until(wave_gone, 400));
		Assert.True(until(() => dogs().Length == 3, 200));
		Assert.True(until(wave_gone, 400));
		Assert.True(until(() => anim.state == "walk", 50));
		Assert.Equal(0, b.to_sit);

		// free: it strikes, then casts a fireball and a homing ball and asks for a restore point
		hurt = 0;
		Assert.True(until(() => heal() || anim.state == "attack", 300));
		Assert.True(until(() => heal() || hurt > 0, 100));
		Assert.True(until(() => heal() || found("boss4_bullet(Clone)"), 500));
		hurt = 0;
		Assert.True(until(() => heal() || found("boss4_ball(Clone)"), 500));
		Assert.True(hurt > 0);
		Assert.True(found("restore_point(Clone)"));
		hurt = 0;
		Host.Frame();
		heal();
		Assert.True(hurt > 0);   // the ball burns the player near it
		Assert.True(Vector3.Distance(GameObject.Find("boss4_ball(Clone)").transform.position, gg.transform.position) < 3.5f);

		// hits lower the bar; at 0 the death: the ball goes, the fade, chapter_select
		b.SendMessage("set_damage", 100);
		Host.Frame();
		Assert.Equal(0.95f, scaler.transform.localScale.y, 3);
		for (int i = 0; i < 19; i++) b.SendMessage("set_damage", 100);
		Host.Frame();
		Assert.Equal(0f, scaler.transform.localScale.y);
		Assert.False(found("boss4_ball(Clone)"));
		Assert.True(until(() => found("chapter(Clone)"), 800));
		Assert.True(until(() => Application.loadedLevelName == "chapter_select", 600));
		Assert.False(logged("Exception"));
	}

	[Fact]
	public void boss_dogs(){
		var gg = Level.build("scene4", () => Bosses2.boss4());
		enter(32, 120);
		Assert.True(until(() => dogs().Length == 3, 250));
		var dog = dogs()[1].GetComponent<boss_dog_s>();
		var anim = dog.mesh.GetComponent<Animator>();
		Assert.Equal(-1f, dog.transform.position.y);   // it rises from under the floor
		Assert.True(until(() => anim.state == "run", 100));
		Assert.True(dog.transform.position.y > 0.5f);

		// it chases and bites through its clip's events
		hurt = 0;
		Assert.True(until(() => heal() || hurt > 0, 300));
		Assert.Equal("attack", anim.state);
		Assert.True(Vector3.Distance(dog.transform.position, gg.transform.position) <= 2.5f);

		// hit, it staggers; then back at it
		dog.SendMessage("set_damage", 5);
		Host.Frame();
		Assert.Equal("get_hit", anim.state);
		Assert.True(until(() => anim.state != "get_hit", 30));

		// dead: a ring of spikes that hurts the player, coins, then it sinks and goes
		hurt = 0;
		gg.transform.position = dog.transform.position + dog.transform.forward;
		dog.SendMessage("set_damage", 5);
		Assert.True(until(() => found("spike(Clone)"), 20));
		Assert.Equal(10, Object.FindObjectsOfType<boss_dog_spike_s>().Length);
		Assert.True(until(() => heal() || hurt > 0, 40));
		Assert.True(Object.FindObjectsOfType<boss_dog_spike_s>().Length < 10);   // those that hit are gone
		Assert.True(until(() => found("coin(Clone)"), 200));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "coin(Clone)"));
		Assert.True(until(() => dog == null, 60));

		// the other two gone as well, boss 4 calls the next wave
		Assert.True(until(wave_gone, 400));
		Assert.True(until(() => dogs().Length == 3, 150));
		Assert.False(logged("Exception"));
	}
}
