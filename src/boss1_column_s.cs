using UnityEngine;

/// <summary>
/// Column that boss1_s rips out and throws. on_eff starts the shake effect on it; now_throw, sent
/// once the boss has let go, sends it flying at the player along the line the boss aimed it. It
/// hurts the player when it reaches them and breaks into rock pieces when it reaches the player or
/// the floor.
/// </summary>
public class boss1_column_s : MonoBehaviour 
{

	public GameObject shake_eff;
	public GameObject colum_rock;
	public float speed = 0.3f;

	private GameObject gg;
	private gg_s gg_s;
	private int throw_now;
	private Vector3 throw_dir;
	private int i;

	void  Start()
	{
		gg = GameObject.Find("gg");
		gg_s = gg.GetComponent<gg_s>();
	}

	void  FixedUpdate()
	{
		if (throw_now == 1)
		{
			transform.position += throw_dir * speed;
			// Reaching the player (within 2 units) hurts by difficulty, as the boss's own strike
			// does.
			if (Vector3.Distance(transform.position,gg.transform.position) < 2)
			{
				if (gg_s.diff_level == 1)
				{
					gg.SendMessage("set_damage",10);
				}
				if (gg_s.diff_level == 2)
				{
					gg.SendMessage("set_damage",30);
				}
				if (gg_s.diff_level == 3)
				{
					gg.SendMessage("set_damage",50);
				}
				break_up();
			}
			// Floor height as the rock pieces use it.
			if (throw_now == 1 && transform.position.y < 0.15f)
			{
				break_up();
			}
		}
	}

	void  on_eff()
	{
		GameObject shake = Instantiate(shake_eff,transform.position,transform.rotation) as GameObject;
		shake.transform.parent = transform;
	}

	/// <summary>
	/// The boss faces the player when it lets go, so the flight line is fixed toward where the
	/// player stands at that moment.
	/// </summary>
	void  now_throw()
	{
		throw_dir = (gg.transform.position - transform.position).normalized;
		throw_now = 1;
	}

	void  break_up()
	{
		throw_now = 0;
		for (i = 0; i < 10; i++)
		{
			Instantiate(colum_rock,transform.position,Quaternion.Euler(0,0,0));
		}
		Destroy(gameObject);
	}

}//class
