using UnityEngine;

public class fire_distort_s : MonoBehaviour {
	
	public float distort;
	Renderer rend;

	// Use this for initialization
	void Start () 
	{
		rend = GetComponent <Renderer>();
		// Reading rend.material gives this renderer its own material copy, so distort affects only
		// it.
		rend.material.SetFloat("_BumpAmt", distort);
	}
	
	// Update is called once per frame
	void Update () 
	{
		rend.material.SetFloat("_BumpAmt", distort);
	}
}
