/*
 * At Start, finds the first_close child and every gate_temp-tagged descendant and hides the tagged
 * ones; hide_inside and show_inside switch them all off and on.
 */
using UnityEngine;
using System.Collections.Generic;

public class gate_s : MonoBehaviour {

	private Component[] all_obj;
	private int i;

	private GameObject gate;

	private List<GameObject> temp_objects=new List<GameObject>();

	// Use this for initialization
	void Start () {
	
		// Only active objects are returned here, so gate_temp objects that are inactive at Start
		// are never toggled.
		all_obj=GetComponentsInChildren<Transform>();

		for(i=0;i<all_obj.Length;i++) {

			if(all_obj[i].name=="first_close") {
				gate=all_obj[i].gameObject;
			}

			if(all_obj[i].tag=="gate_temp") {
				temp_objects.Add(all_obj[i].gameObject);
			}


		}


		hide_inside();

	}
	

	void hide_inside () {
		for(i=0;i<temp_objects.Count;i++) {
			temp_objects[i].SetActive(false);
		}
	}

	void show_inside () {
		for(i=0;i<temp_objects.Count;i++) {
			temp_objects[i].SetActive(true);
		}
	}
}
