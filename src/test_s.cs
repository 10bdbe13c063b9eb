/*
 * Relays each of its message methods as a same-named message to every component on the gg object,
 * except start_shot, which sends start_shot1. It keeps no state beyond the cached gg_s.
 */
using UnityEngine;

public class test_s : MonoBehaviour
{
 private gg_s gg_s;

    // Use this for initialization
    void Start()
    {
        gg_s = GameObject.Find("gg").GetComponent<gg_s>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void start_shot()
    {
        gg_s.SendMessage("start_shot1");
    }

    void end_shot()
    {
        gg_s.SendMessage("end_shot");
    }

    void end_reload()
    {
        gg_s.SendMessage("end_reload");
    }

    void show_reload_bullet()
    {
        gg_s.SendMessage("show_reload_bullet");
    }

    void hide_reload_bullet()
    {
        gg_s.SendMessage("hide_reload_bullet");
    }

    void set_end_reload()
    {
        gg_s.SendMessage("set_end_reload");
    }

	void reload_sound(){
		gg_s.SendMessage("reload_sound");
}
}
