/*
 * Crossfades one AudioSource between tracks using two step counters: ambient_rel switches to the
 * ambient or finish clip, and game_rel to menu, chapter or random level music. Either counter runs
 * from 1 to 130. It fades curr_volume toward 0 before step 50, swaps and plays the clip at 50, and
 * fades back toward max_volume after that, then returns to 0 and idles. Starting one counter
 * clears the other, and a counter already running ignores new requests.
 */
using UnityEngine;

public class music_controller_s : MonoBehaviour
{

    public AudioClip[] music;
    public AudioClip ambient;
    public float curr_volume;
    private int ambient_rel;
public AudioSource my_audio;
    private int game_rel;
    public AudioClip finish_mus;
    private int play_finish;
    public AudioClip menu_music;
    public AudioClip chapter_mus;
    public float max_volume=0.7f;

	// Use this for initialization
	void Start () {
        // The saved volume overrides the 0.7 default, which stays when no volume is saved.
        max_volume= PlayerPrefs.GetFloat("CW4_mus_value", max_volume);
		// Menu scenes start game_rel at 40, which skips most of the fade-out so their music begins
		// 10 steps in. play_music then does nothing, because game_rel is no longer 0.
		my_audio=GetComponent<AudioSource>();
if(Application.loadedLevelName=="menu"||Application.loadedLevelName=="chapter_select"){
    game_rel=40;
    play_music();
}else{
    play_ambient();
}
	}
	
	void FixedUpdate () {

        //ambient
        if(ambient_rel>0){
            // A Lerp of 0.03 closes 3% of the gap each step, so the 80 fade-in steps bring the
            // volume from 0 to about 91% of max_volume.
            ambient_rel++;

            if(ambient_rel<50){
                curr_volume=Mathf.Lerp(curr_volume,0,0.03f);
            }

            if(ambient_rel==50){
              if(play_finish==0){
                  my_audio.clip=ambient;
              }else{
                   my_audio.clip=finish_mus;
              }
                   my_audio.Play();
            }

            if(ambient_rel>50){
                curr_volume=Mathf.Lerp(curr_volume,max_volume,0.03f);
            }

            if(ambient_rel==130){
                ambient_rel=0;
            }

            my_audio.volume=curr_volume;
        }



        //game
        if(game_rel>0){
            game_rel++;

            if(game_rel<50){
                curr_volume=Mathf.Lerp(curr_volume,0,0.03f);
            }

            if(game_rel==50){
                if(Application.loadedLevelName=="menu"||Application.loadedLevelName=="chapter_select"){
                    if(Application.loadedLevelName=="menu"){
                        my_audio.clip=menu_music;
                    }else{
                        my_audio.clip=chapter_mus;
}
                    my_audio.Play();
}else{
                // Random.value lies in [0,1], so r is 1..Length and r-1 a valid index; a value of
                // exactly 0 gives index 0.
                float r=Mathf.Ceil(Random.value*(music.Length));
                my_audio.clip=music[Mathf.Max(0,(int)r-1)];
                my_audio.Play();
}
            }

            if(game_rel>50){
                curr_volume=Mathf.Lerp(curr_volume,max_volume,0.03f);
            }

            if(game_rel==130){
                game_rel=0;
            }
my_audio.volume=curr_volume;




        }




	}

    void Update(){
        if(Input.GetKeyDown(KeyCode.N)){
            play_ambient();
        }
    }

    public void play_ambient(){
        if(ambient_rel==0){
            game_rel=0;
            ambient_rel=1;
        }
    }

    public void play_music(){
        if(game_rel==0){
            ambient_rel=0;
game_rel=1;
        }
    }

    /// <summary>
    /// Only selects finish_mus for the next ambient switch; it starts no transition itself.
    /// </summary>
    public void play_finish_mus(){
        play_finish = 1;
    }
}
