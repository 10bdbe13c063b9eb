/*
 * Runs a boss that rises out of the ground toward y 0.7, then chases the gg object with a speed
 * that ramps up, and attacks when within 2.5 units. Hits make it flinch, and shocks stun it for a
 * count of steps. Externally called methods set attack timing, attack sound and damage. When hp
 * reaches zero it enters the spike state, and spike_now bursts spikes out. After 200 more steps it
 * may drop coins, then sinks and destroys itself. Animator states change by crossfade only when
 * the chosen state name differs from the last one sent.
 */
using UnityEngine;

public class boss_dog_s : MonoBehaviour
{
    /// <summary>
    /// Animator state chosen this step. pre_anim holds the last name sent, so a crossfade starts
    /// only on a change.
    /// </summary>
    private string curr_anim;
    private string pre_anim;
    public GameObject mesh;
    private Animator my_anim;
    /// <summary>
    /// Steps spent in get_hit. Once past 20, the dog leaves that state.
    /// </summary>
    private int back_to_run;
    private GameObject my_camera;
    public GameObject enemy1_end;
    private int one_destroy;
    public GameObject blood_exp;
    private pps_obj_s pps;
    private gg_s gg_s;
    private float curr_speed;
    private Rigidbody my_rigid;
    /// <summary>
    /// Set to 1 by set_attack_end and consumed at the next unstunned step, where it restores
    /// allow_run so chasing can resume.
    /// </summary>
    private int attack_end;
    private int allow_run;
    private float grave_power;
    private RaycastHit grave_ray;
    private Vector3 move_dir;
    private GameObject sound_controller;
    private sound_controller_s sound_controller_s;
    private GameObject my_breath;
    /// <summary>
    /// Cooldown in fixed steps before the attack sound may play again. start_attack sets it to 100,
    /// and unstunned steps count it down.
    /// </summary>
    private int sound_rel;
    public GameObject coin;
    public int coin_need;
    /// <summary>
    /// Remaining stun steps. While this is positive the dog idles and the count drops by 1 per
    /// step.
    /// </summary>
    private float shock_time;
    public float hp = 10;
    public float max_speed = 0.05f;
    /// <summary>
    /// Drop chance in percent: with 50, coins drop when Random.value*100 falls below 50.
    /// </summary>
    public float coin_percent = 50;
    public GameObject spike;
    // Start is called before the first frame update
    void Start()
    {
        sound_controller = GameObject.Find("sound_controller");
        sound_controller_s = sound_controller.GetComponent<sound_controller_s>();
        curr_anim = "idle";
        my_anim = mesh.GetComponent<Animator>();
        my_camera = GameObject.Find("camera_obj");
        pps = GetComponent<pps_obj_s>();
        gg_s = GameObject.Find("gg").GetComponent<gg_s>();
        my_rigid = GetComponent<Rigidbody>();
        my_breath = sound_controller_s.sound_play("sound_enemy2_breath", transform.position);
        my_breath.transform.parent = transform;
        allow_run = 1;
        // Starts one unit below ground, and FixedUpdate lifts it.
        transform.position = new Vector3(transform.position.x, -1, transform.position.z);
    }

    
    /// <summary>
    /// Steps since death. Coins roll at step 200, and sinking starts after that.
    /// </summary>
    private int end_rel;
    void FixedUpdate()
    {
        if (hp > 0)
        {
            // Closes 4% of the gap to y 0.7 each step. From -1, the first step gives -1 + 1.7*0.04
            // = -0.932.
            transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, 0.7f, 0.04f), transform.position.z);
        }
        // A living dog below 0.5 only idles: no chase, attack or stun countdown runs until it
        // surfaces. Death handling still runs at any height.
        if (transform.position.y < 0.5f && hp > 0)
        {
            curr_anim = "idle";
        }
        else
        {
            if (hp > 0)
            {
                if (shock_time <= 0)
                {
                    if (sound_rel > 0)
                    {
                        sound_rel--;
                    }
                    // Ramps by 0.001 per step after a hit zeroes it, taking about 50 steps to
                    // reach the default 0.05.
                    if (curr_speed < max_speed)
                    {
                        curr_speed += 0.001f;
                    }
                    if (attack_end == 1)
                    {
                        attack_end = 0;
                        allow_run = 1;
                    }
                    // Beyond 2.5 units it chases if allowed. Within range it enters attack and
                    // clears allow_run. If gg then moves out of range, the dog stays in attack
                    // until set_attack_end, a hit or a shock restores allow_run.
                    if (Vector3.Distance(transform.position, gg_s.transform.position) > 2.5f)
                    {
                        if (allow_run == 1)
                        {
                            // get_hit is not overridden here. It ends only through the back_to_run
                            // count below.
                            if (curr_anim != "get_hit")
                            {
                                curr_anim = "run";
                                pps.move_to_target(gg_s.gameObject, curr_speed);
                            }
                        }
                    }
                    else
                    {
                        if (curr_anim != "get_hit")
                        {
                            allow_run = 0;
                            curr_anim = "attack";
                        }
                    }
                    if (curr_anim == "get_hit")
                    {
                        // While hit, the dog turns toward yaw 180 plus the camera's yaw, facing
                        // back at the camera, and closes 30% of the gap each step.
                        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(transform.rotation.eulerAngles.x, 180 + my_camera.transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z), 0.3f);
                        back_to_run++;
                        // After 20 steps it picks idle within 1 unit of gg, else run. The next
                        // step's distance check then settles on run or attack.
                        if (back_to_run > 20)
                        {
                            if (Vector3.Distance(transform.position, gg_s.transform.position) < 1)
                            {
                                curr_anim = "idle";
                            }
                            else
                            {
                                curr_anim = "run";
                            }
                        }
                    }
                    if (curr_anim == "attack")
                    {
                        // Turns 15% of the way toward gg each step, then clears the x tilt so the
                        // dog stays level.
                        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(gg_s.transform.position - transform.position), 0.15f);
                        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
                    }
                }
                else
                {
                    // Stunned: the speed ramp, sound cooldown and attack_end handling all pause
                    // until shock_time reaches 0.
                    curr_anim = "idle";
                    shock_time--;
                }
            }
            else
            {
                end_rel++;
                if (end_rel == 200)
                {
                    // One roll decides all coins: either coin_need coins spawn at the body or none
                    // do.
                    if (coin_percent > Random.value * 100)
                    {
                        for (int z = 0; z < coin_need; z++)
                        {
                            Instantiate(coin, transform.position, transform.rotation);
                        }
                    }
                }
                if (end_rel > 200)
                {
                    // Sinks 0.05 per step. From 0.7 it passes -1 after about 35 steps and is then
                    // destroyed.
                    transform.position -= new Vector3(0, 0.05f, 0);
                    if (transform.position.y < -1)
                    {
                        Destroy(gameObject);
                    }
                }
            }
        }
        // Crossfades over 0.35 seconds only on a new state name, so the same clip is not restarted
        // every step.
        if (curr_anim != pre_anim)
        {
            my_anim.CrossFadeInFixedTime(curr_anim, 0.35f);
            pre_anim = curr_anim;
        }
    }
    /// <summary>
    /// Deals 10 to gg if it is within 3 units when called. This reach is wider than the 2.5 at
    /// which attacks start.
    /// </summary>
    void attack_event()
    {
        if (Vector3.Distance(transform.position, gg_s.transform.position) < 3)
        {
            gg_s.set_damage(10);
        }        
    }
    /// <summary>
    /// Returns the hit along dir normalized within dist, with a null collider when nothing is hit.
    /// Mask -5 clears bit 2, so every layer except layer 2 is tested.
    /// </summary>
    RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
    {
        Debug.DrawRay(start_pos, ((start_pos + dir) - start_pos).normalized * dist, Color.white);
        Debug.DrawRay(start_pos, ((start_pos + dir) - start_pos).normalized * 0.1f, Color.blue);
        RaycastHit ray;
        Physics.Raycast(start_pos, ((start_pos + dir) - start_pos).normalized, out ray, dist, -5);
        return ray;
    }
    void set_attack_end()
    {
        attack_end = 1;
    }
    void start_attack()
    {
        // Plays the attack sound at most once per 100-step cooldown.
        if (sound_rel == 0)
        {
            sound_rel = 100;
            sound_controller_s.sound_play("sound_enemy2_attack", transform.position);
        }
    }
    public void set_damage(float value)
    {
        // Ignored once hp is 0 or below, so a dead dog is not pushed or reset. A null my_rigid, as
        // before Start, also skips it.
        if (my_rigid != null&&hp>0)
        {
            hp -= value;
            back_to_run = 0;
            curr_anim = "get_hit";
            curr_speed = 0;
            // Pushes the dog along the camera's forward direction. With speed reset to 0, the
            // chase ramps up again afterward.
            my_rigid.AddForce(my_camera.transform.forward * 1000);
            allow_run = 1;
            // A killing hit replaces get_hit with the spike state. FixedUpdate then takes the
            // death branch and counts end_rel.
            if (hp <= 0)
            {
                curr_anim = "spike";
            }
        }
    }
    void shock_now(float value)
    {
        // The value is a step count, reduced by 1 per step while the dog is alive and above y 0.5.
        shock_time = value;
        allow_run = 1;
    }
    void spike_now()
    {
        // Ten spikes 36 degrees apart from a random start cover a full circle. A start of 100
        // gives 100, 136, and so on up to 424.
        float dir = Random.value * 360;
        Instantiate(blood_exp, transform.position, transform.rotation);
        sound_controller_s.sound_play("sound_spike_shot", transform.position);
        sound_controller_s.sound_play("sound_spike_shot", transform.position);
        for (int z = 0; z < 10; z++)
        {
            Instantiate(spike, transform.position, Quaternion.Euler(0, dir + z * 36, 0));
        }
        // The death branch never changes the state, so the animator stays in end.
        curr_anim = "end";
    }
}
