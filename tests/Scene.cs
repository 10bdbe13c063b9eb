using UnityEngine;

// Shared helpers for the tests: each test starts from an empty engine.
public class EngineFixture : System.IDisposable {
	public EngineFixture(){ Host.Reset(); Random.InitState(1); }
	public void Dispose(){ Host.Reset(); }
}
