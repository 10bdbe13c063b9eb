using UnityEngine;

// The stand-in's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and empty prefs, with a repeatable Random.
public abstract class SceneTest : System.IDisposable {
	protected SceneTest(){ Host.Reset(); Random.InitState(1); }
	public void Dispose(){ Host.Reset(); }
}
