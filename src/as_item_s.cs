/*
 * Grants a weapon when the gg object touches this item. The item's own GameObject name selects
 * which weapon gg_s marks as earned and makes current, with change_weapon_rel set to 1. A
 * fast_message copy spawned here then receives the weapon's title through set_text.
 */
using UnityEngine;

public class as_item_s : MonoBehaviour
{
 private gg_s gg_s;
    private GameObject sound_controller;
    private sound_controller_s sound_controller_s;
    public GameObject fast_message;

    // Use this for initialization
    void Start()
    {
        gg_s = GameObject.Find("gg").GetComponent<gg_s>();
        sound_controller = GameObject.Find("sound_controller");
        sound_controller_s = sound_controller.GetComponent<sound_controller_s>();
    }

    void FixedUpdate()
    {

    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.name == "gg")
        {
            //machinegun
            if (gameObject.name == "item_machinegun")
            {
                // Each branch writes the same three gg_s fields for its own weapon slot:
                // machinegun 4, launcher 3, plasm 2.
                gg_s.weapon_earned4 = 1;
                gg_s.curr_weapon = 4;
                gg_s.change_weapon_rel = 1;

            GameObject trash=
                (GameObject)Instantiate(fast_message,transform.position,transform.rotation);
trash.SendMessage("set_text","YOU GOT THE ROLLING DEATH");
            }

            //launcher
            if (gameObject.name == "item_launcher")
            {
                gg_s.weapon_earned3 = 1;
                gg_s.curr_weapon = 3;
                gg_s.change_weapon_rel = 1;
                GameObject trash=
                (GameObject)Instantiate(fast_message,transform.position,transform.rotation);
                trash.SendMessage("set_text","YOU GOT THE CEMETERY MAULER");
            }

            //plasm
            if (gameObject.name == "item_plasm")
            {
                gg_s.weapon_earned2 = 1;
                gg_s.curr_weapon = 2;
                gg_s.change_weapon_rel = 1;
                GameObject trash=(GameObject)Instantiate(fast_message,transform.position,transform.rotation);
                trash.SendMessage("set_text","YOU GOT THE SOUL EATER");
            }

            // The sound and removal run on every gg touch, even when the name matches no branch,
            // so such an item vanishes without granting anything.
            sound_controller_s.sound_play("sound_pickup", transform.position);
            Destroy(gameObject);
        }
    }
}
