/*
 * Toggles the attached Light on and off in an endless loop started from Start, waiting at least
 * time seconds of frame time between toggles.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour
{
	private float timer;
	public float time = 0.05f;
	
	// Use this for initialization
	void Start ()
	{
		timer = time;	
		StartCoroutine("Flicker");
	}
		
	private IEnumerator Flicker()
	{
		while (true)
		{
			GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
			do
			{
				timer -= Time.deltaTime;
				yield return null;
			} while (timer > 0);
			timer = time;
		}
	}
}
