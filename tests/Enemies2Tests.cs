using System.Linq;
using UnityEngine;
using Xunit;
using static Enemies2;

// Jobs 26-30: enemies 6 to 10 in a room with the player.
public class Enemies2Tests : System.IDisposable {
	public Enemies2Tests(){ Host.Reset(); Random.InitState(1); }
	public void Dispose(){ Host.Reset(); }

	// Job 26: the titan roams free cells; the first hit makes it roar and charge; its clip events
	// hurt the player; the roar's shock leaves it be; at 0 hp it leaves its death body, which sinks.
	[Fact]
	public void enemy6(){
		GameObject e = null, box = null;
		enemy6_s titan = null;
		var gg = Level.build("scene1", () => {
			room();
			e = enemy<enemy6_s, enemy6_animator_s>("enemy6", new Vector3(3, 1.5f, 3), new Vector3(1.5f, 3, 1.5f), out titan);
			box = child(e, "target_box");
			box.AddComponent<BoxCollider>().isTrigger = true;
			titan.target_box = box;
			titan.quake_eff = prefab("quake_eff");
			var end = new GameObject("enemy6_end");
			end.AddComponent<enemy6_end_s>();
			var part = child(end, "part", 1);
			part.AddComponent<Rigidbody>();
			part.AddComponent<CharacterJoint>();
			titan.enemy1_end = Host.Prefab(end);
		});
		int lines = Debug.lines.Count;
		Host.Frame();
		roar(180);   // away from it: its shock_now does nothing
		Host.Frames(2);
		Assert.Null(box.transform.parent);
		Assert.Equal(2.7f, box.transform.position.y);
		Vector3 start = e.transform.position;
		Host.Frames(60);
		Assert.Equal("walk", state(e));
		Assert.NotEqual(start, e.transform.position);
		Assert.True(until(() => state(e) == "idle", 600));
		Assert.True(flat(e.transform.position, box.transform.position) <= 2);

		shoot(e);
		Host.Frame();
		Assert.Equal(9, titan.hp);
		Assert.Equal("cry", state(e));
		Assert.True(e.GetComponent<Rigidbody>().velocity.z > 0);   // pushed along the camera
		clip(e, "start_cry");
		Assert.Equal(1, count("sound_titan_roar(Clone)"));
		Host.Frames(55);
		Assert.Equal("cry", state(e));
		Assert.True(until(() => state(e) == "attack", 400));
		Assert.True(Vector3.Distance(e.transform.position, gg.transform.position) <= 2.5f);
		clip(e, "start_attack");
		clip(e, "attack_event1");
		Assert.Equal(90, gg.hp);
		clip(e, "quake");
		Assert.Equal(80, gg.hp);
		Assert.Equal(0.1f, GameObject.Find("quake_eff(Clone)").transform.position.y);
		Assert.True(count("sound_attack2(Clone)") == 1 && count("sound_titan_quake(Clone)") == 1);
		clip(e, "attack_end");
		Vector3 old = box.transform.position;
		Host.Frames(2);
		Assert.NotEqual(old, box.transform.position);   // roaming again, to a new free cell

		shoot(e, 9);
		Vector3 at = e.transform.position;
		Host.Frame();
		Assert.True(e == null);
		var body = GameObject.Find("enemy6_end(Clone)");
		Assert.Equal(at, body.transform.position);
		Assert.Equal(1, count("blood_exp(Clone)"));
		Assert.Equal(2, count("coin(Clone)"));
		Assert.Equal(1, count("sound_monster_end3(Clone)"));
		var piece = body.transform.Find("part");
		Host.Frames(202);
		Assert.Null(piece.GetComponent<Rigidbody>());
		Assert.Null(piece.GetComponent<CharacterJoint>());
		Assert.True(piece.position.y < at.y + 1);
		Assert.False(errors(lines));
	}
}
