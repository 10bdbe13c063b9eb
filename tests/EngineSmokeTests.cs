using UnityEngine;
using Xunit;

public class EngineSmokeTests {
	[Fact]
	public void net_fades_after_show_me(){
		Host.Reset();
		GameObject net = null;
		Host.Build(() => { net = new GameObject("net"); net.AddComponent<MeshRenderer>(); net.AddComponent<net_s>(); });
		Host.Frame();
		net.SendMessage("show_me");
		Assert.Equal(1f, net.GetComponent<net_s>().alpha);
		Host.Frames(10);
		Assert.InRange(net.GetComponent<net_s>().alpha, 0.89f, 0.91f);
	}
}
