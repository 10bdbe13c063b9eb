using System.Linq;
using UnityEngine;
using Xunit;
using static Bosses2;

// Jobs 34-36: boss 3, boss 4 and its dogs, with the boss bar (boss_hp_s) and barrier.
public class Boss34Tests : System.IDisposable {
	public Boss34Tests(){ Host.Reset(); Random.InitState(1); PlayerPrefs.SetFloat("CW4_mode", 1); }
	public void Dispose(){ Host.Reset(); }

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

		// strikes: the lunges hurt the player; the after-images get set_anim1..3, which nothing receives
		hurt = 0;
		Assert.True(until(() => heal() || hurt > 1, 400));
		Assert.Contains(Debug.lines, l => l.Contains("set_anim1 has no receiver"));
		Assert.True(found("trail(Clone)"));

		// the leap: it walks to the nearest perch, leaps onto its target and fires volleys
		Assert.True(until(() => heal() || found("boss3_bullet(Clone)"), 1500));
		Assert.Equal(GameObject.Find("target2").transform.position, b.transform.position, new V3(0.35f));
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
		Assert.DoesNotContain(Debug.lines, l => l.Contains("Exception"));
	}
}

// Compares vectors within a distance.
class V3 : System.Collections.Generic.IEqualityComparer<Vector3> {
	readonly float d;
	public V3(float d){ this.d = d; }
	public bool Equals(Vector3 a, Vector3 b){ return Vector3.Distance(a, b) <= d; }
	public int GetHashCode(Vector3 v){ return 0; }
}
