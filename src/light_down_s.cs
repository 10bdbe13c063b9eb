/*
 * Dims the attached light by 0.01 a physics step and removes its object at zero: 100 steps from
 * intensity 1.
 */
using UnityEngine;

public class light_down_s : MonoBehaviour
{
 private Light my_light;

	// Use this for initialization
	void Start () {
        my_light=GetComponent<Light>();
	}
	
	void FixedUpdate () {
        my_light.intensity-=0.01f;
        if(my_light.intensity<=0){
            Destroy(gameObject);
        }
	}
}
