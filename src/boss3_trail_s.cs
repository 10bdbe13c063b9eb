using UnityEngine;

/// <summary>
/// An after-image that boss3_s leaves every second step of a lunge. set_anim1 to 3, sent as it is
/// made, pose its Animator in that strike (states attack1 to attack3); then its renderers fade by
/// 0.05 a step and it removes itself once faded, some 20 steps on.
/// </summary>
public class boss3_trail_s : MonoBehaviour {

	public GameObject mesh;
	private Renderer[] all_rend;
	private float alpha = 1;

	void Start () {
		all_rend = mesh.GetComponentsInChildren<Renderer>();
	}
	void FixedUpdate () {
		alpha -= 0.05f;
		for (int i = 0; i < all_rend.Length; i++) {
			all_rend[i].material.SetColor("_TintColor", new Color(1f, 1f, 1f, alpha));
		}
		if (alpha <= 0) {
			Destroy(gameObject);
		}
	}
	void set_anim1 () {
		mesh.GetComponent<Animator>().Play("attack1");
	}
	void set_anim2 () {
		mesh.GetComponent<Animator>().Play("attack2");
	}
	void set_anim3 () {
		mesh.GetComponent<Animator>().Play("attack3");
	}
}
