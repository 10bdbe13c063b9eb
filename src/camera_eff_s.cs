using UnityEngine;

/// <summary>
/// The main camera's dash effects. gg_s sends on_blur and set_fish_eff when a dash starts and
/// off_blur when it ends or is cut short (room_controller_s cuts it on every room entry). The blur
/// and fisheye image effects are the renderer's, set on this camera by the scene.
/// </summary>
public class camera_eff_s : MonoBehaviour {

	public Behaviour blur;
	public Behaviour fish_eff;

	void on_blur () {
		blur.enabled = true;
	}
	void set_fish_eff () {
		fish_eff.enabled = true;
	}
	void off_blur () {
		blur.enabled = false;
		fish_eff.enabled = false;
	}
}
