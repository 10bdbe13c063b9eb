/*
 * Plays sound prefabs by name under one global volume: each spawned copy's AudioSource volume is
 * the prefab's own volume times volume. The arrow keys step volume by 0.1, keep it within 0 to 1,
 * and rescale the copies tagged tag_sound that are already playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class sound_controller_s : MonoBehaviour {
  
 public GameObject[] sounds;
     private Dictionary<string, GameObject> dic_sounds = new Dictionary<string, GameObject>();
    private Dictionary<string, float> dic_volume = new Dictionary<string, float>();
    private int i;
    private string last_sound;
    private int block_iteration;
    public float volume=1;

void Awake ()
{
    // The saved volume overrides the default of 1, which stays when no volume is saved.
    volume= PlayerPrefs.GetFloat("CW4_snd_value", volume);
    // Prefab names become dictionary keys, so two prefabs sharing a name make Add throw.
    for(i=0;i<sounds.Length;i++){
       dic_sounds.Add(sounds[i].name,sounds[i]);
       dic_volume.Add(sounds[i].name,sounds[i].GetComponent<AudioSource>().volume);
    }
}

	// Update is called once per frame
	void Update () {

        if(Input.GetKeyDown("left")){
            volume-=0.1f;
            if(volume<0){
                volume=0;
            }
            change_volume(volume);
        }

        if(Input.GetKeyDown("right")){
            volume+=0.1f;
            if(volume>1){
                volume=1;
            }
            change_volume(volume);
        }

	}

    public GameObject sound_play(string value,Vector3 pos){
     GameObject trash=
     (GameObject)Instantiate(dic_sounds[value],pos,Quaternion.Euler(0,0,0));
     // Example: a prefab volume of 0.8 with a global volume of 0.5 gives 0.4. An unknown name
     // throws KeyNotFoundException.
     trash.GetComponent<AudioSource>().volume=dic_volume[value]* volume;
     return trash;
     }

     public void change_volume(float value){
         GameObject[] allsounds=GameObject.FindGameObjectsWithTag("tag_sound");
         for(i=0;i<allsounds.Length;i++){
             allsounds[i].GetComponent<AudioSource>().volume=
             dic_volume[clear_name(allsounds[i].name)]* value;
         }
     }

     /// <summary>
     /// Strips the "(Clone)" suffix from a spawned copy's name to find its prefab key, e.g.
     /// sound_exp(Clone) becomes sound_exp. The name must contain that suffix.
     /// </summary>
     private string clear_name(string value){
         return value.Substring(0,value.IndexOf("(Clone)"));
     }

}
