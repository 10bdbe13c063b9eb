/*
 * Scrolls the material's main texture sideways by speed each physics step. Its vertical tiling
 * bobs on a cosine of amplitude 0.15, advanced by speed2.
 */
using UnityEngine;

public class hp_eff_s : MonoBehaviour {
	
	public float speed = 0.003f;
	public float speed2 = 0.02f;
	
	Renderer my_rend;
	float  offset;
	float offset2;
	float angle;
	
	public Vector2 add_tile;
	public bool size_correction;
	public GameObject by_this_size;
	
	// Use this for initialization
	void Start () 
	{
		my_rend = GetComponent <Renderer>();
	}
	
	void FixedUpdate () 
	{
		offset +=speed;
		
		angle+=speed2;
		offset2 = Mathf.Cos (angle)*0.15f;
		
		my_rend.material.mainTextureOffset = new Vector2 (offset,0);
		
		if (size_correction)
		{
			// Here the vertical tiling also drops as by_this_size's Y scale falls below 1.2. For
			// example, a scale of 0.7 subtracts 0.5.
			my_rend.material.SetTextureScale ("_MainTex", new Vector2(1+add_tile.x,add_tile.y+0.8f+offset2-(1.2f -by_this_size.transform.localScale.y)));
		}
		else
		{
			my_rend.material.SetTextureScale("_MainTex", new Vector2(1+add_tile.x,add_tile.y+0.8f+offset2));
		}
		
	}
}
