/*
 * Flashes the barrier's red tint to alpha 0.4 on each set_damage message, then fades it by 0.02
 * per physics tick.
 */
using UnityEngine;

public class boss_barrier_s : MonoBehaviour {

	private Renderer my_rend;
	private float alpha=0.5f;
	

	void Start () {
		my_rend = GetComponent <Renderer> ();
	}
	void FixedUpdate () {
		if (alpha>0) {
			alpha-=0.02f;
			my_rend.material.SetColor("_TintColor", new Color(1f, 0.4f, 0.4f, alpha));
		}
	}
	void set_damage(float value) {
		alpha = 0.4f;
	}
	void shock_now () {}
}
