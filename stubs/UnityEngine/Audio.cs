// Stand-in for Unity's audio (nothing is heard) and Animator (the current state and its parameters).
using System.Collections.Generic;

namespace UnityEngine {

public class AudioClip : Object {}

public static class AudioListener {
	public static float volume = 1;
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	float vol = 1;
	public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
	public float pitch = 1;
	public bool loop, playOnAwake = true;
	public bool isPlaying { get; private set; }
	public void Play(){ isPlaying = true; }
	public void Stop(){ isPlaying = false; }
}

public class Animator : Behaviour {
	public float speed = 1;
	// the state playing now, as Play and the crossfades set it
	public string state = "";
	Dictionary<string, object> parameters = new Dictionary<string, object>();
	public void Play(string name){ state = name; }
	public void CrossFade(string name, float t){ state = name; }
	public void CrossFadeInFixedTime(string name, float t){ state = name; }
	public void SetFloat(string name, float v){ parameters[name] = v; }
	public float GetFloat(string name){ return parameters.TryGetValue(name, out var v) ? (float)v : 0; }
}
}
