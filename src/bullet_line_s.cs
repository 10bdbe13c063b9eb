/*
 * Fades the mesh's _TintColor alpha from 0.7 by 0.08 per physics step, then destroys the object.
 */
using UnityEngine;

public class bullet_line_s : MonoBehaviour {
	
	public GameObject mesh;
	Renderer rend;
	
	float alpha = 0.7f;

	// Use this for initialization
	void Start () 
	{
		rend = mesh.GetComponent <Renderer>();
	}
	
	void FixedUpdate () 
	{
		alpha -= 0.08f;
		
		rend.material.SetColor ("_TintColor",new Color(1,1,1,alpha ));
		
		// Alpha first goes negative on the ninth step.
		if (alpha<0)
		{
			Destroy (gameObject);
		}
		
	}
}
