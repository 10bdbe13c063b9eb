/*
 * Keeps one object alive across scene loads that asks Steam to store user stats every 20 physics
 * steps; unlock only prints the name it receives.
 */
using UnityEngine;

public class ach_controller_s : MonoBehaviour
{
    private int rel;
    private pgs pgs;
    public int rel2;

    void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("tag_ach_controller").Length > 1)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void FixedUpdate()
    {
        rel2++;
        rel++;
        // rel wraps back to 0 here, so StoreStats runs on steps 20, 40, 60 and so on.
        if (rel == 20)
        {
            rel = 0;
            Steamworks.SteamUserStats.StoreStats();
        }
    }

    void unlock(string value)
    {
        print("unlock " + value);
    }
}
