using UnityEngine;

/// <summary>
/// The roar's shield: show_me makes it fully visible, then it fades by 0.01 per step; gg_s takes
/// no damage while alpha is above zero.
/// </summary>
public class net_s : MonoBehaviour {

	private Renderer my_rend;
	public float alpha;

	void Start () {
		my_rend = GetComponent <Renderer> ();
		my_rend.material.SetColor("_TintColor", new Color(1f, 1f, 1f, 0));
	}
	void FixedUpdate () {
		if (alpha>0) {
			alpha-=0.01f;
			my_rend.material.SetColor("_TintColor", new Color(1f, 1f, 1f, alpha));
		}
	}
	void show_me () {
		alpha = 1;
	}
}
