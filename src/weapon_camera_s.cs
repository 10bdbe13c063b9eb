using UnityEngine;

/// <summary>
/// The camera that draws the weapon: gg_s sends activate_me or deactivate_me from Awake by the
/// scene and the stored post_mode, which switch its Camera on or off.
/// </summary>
public class weapon_camera_s : MonoBehaviour {

	void activate_me () {
		GetComponent <Camera> ().enabled = true;
	}
	void deactivate_me () {
		GetComponent <Camera> ().enabled = false;
	}
}
