using UnityEngine;

public class proj_s : MonoBehaviour 
{
	Projector my_proj;
	
	public LayerMask some_mask;
	
	public int draw_on_this_layer = 8;
	
	// Use this for initialization
	void Start () 
	{
		my_proj = GetComponent <Projector>();
		// Projector draws only on layer draw_on_this_layer; every other layer bit is ignored.
		my_proj.ignoreLayers = ~(1 << draw_on_this_layer);
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
