using UnityEngine;

/// <summary>
/// Both methods are empty, so this component has no runtime effect.
/// </summary>
public class camera_animator_s : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
	
	}
}
