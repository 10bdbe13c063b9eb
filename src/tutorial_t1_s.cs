/*
 * Shows a tutorial page when the object named gg enters this trigger. Entering enables pgs and
 * pauses the game, while Update writes the text for page num. After more than 50 frames, Space
 * restores time, locks the cursor and destroys the trigger. On page 5 the player is given one
 * Demon Roar if they have none.
 */
using UnityEngine;

public class tutorial_t1_s : MonoBehaviour 
{
	private pgs pgs;
	public int num = 1;
	private int show;
	private gg_s gg_s;
	private int wait;
	
	// Use this for initialization
	void Start () 
	{
		pgs = GetComponent <pgs>();
		// pgs stays disabled until the player enters the trigger.
		pgs.enabled = false;
		
		gg_s = GameObject.Find ("gg").GetComponent <gg_s>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (show == 1)
		{
			// wait counts Update frames, which keep running while timeScale is 0. Because of this,
			// the page cannot be closed before its 51st frame.
			wait ++;
			
			Time.timeScale = 0;
			// A num outside 1 to 6 leaves the text unchanged.
			if (num == 1)
			pgs.TextSettings.one_string = "-RUN-" + 
			"\n\n" + 
			"Hold Shift Button for increase your speed." + "\n" + 
			"When you run, you will lose your energy." + 
			"\n\n\n\n" +
			"press space to continue";
			if (num == 2)
			pgs.TextSettings.one_string = "-Rush Impact-" + 
			"\n\n" + 
			"Press -Space- while you run or walk." + "\n" + 
			"You will make quick impact to your direction." + "\n" + 
			"This ability also consuming your energy." +
			"\n\n\n\n" +
			"press space to continue";
			if (num == 3)
			pgs.TextSettings.one_string = "-SOULS-" +
			"\n\n" + 
			"Destroy this chest, and pick up the coins." + "\n" + 
			"Each coin is the enslaved soul." + 
			"\n\n\n" +
			"press space to continue";
			if (num == 4)
			pgs.TextSettings.one_string = "-THE SOUL KEEPER-" +
			"\n\n" + 
			"You can exchange collected souls on ammo and healing." + "\n" + 
			"Just find the soul keeper in this room, and touch her." + 
			"\n\n" +
			"press space to continue";
			if (num == 5)
			pgs.TextSettings.one_string = "-DEMON ROAR-" +
			"\n\n" + 
			"Make attention on the red piktogramm," + "\n" + 
			"near at your health." + "\n" +
			"If you have this sign, then you can use the Demon Roar." + "\n" +
			"It's powerful ability make you:" + "\n" +
			"-invincibility for short time." + "\n" +
			"-Restore some your health." + "\n" +
			"-Restore your energy." + "\n" +
			"-Kills all enemies on your way." + 
			"\n\n\n" +
			"Click Right Mouse Button for use -Demon Roar-" + 
			"\n\n" +
			"press space to continue";
			if (num == 6)
			pgs.TextSettings.one_string = "And again:" + "\n" +
			"Shift - RUN" + "\n" + 
			"Space - Rush Impact" + "\n" + 
			"Right Mouse Button - Demon Roar" + "\n" + 
			"The soul keeper make an exchange of souls." + "\n" +
			"Good Luck, Demon!" +
			"\n\n\n" +
			"press space to continue";
			
			if (wait > 50 && (Input.GetKeyDown("space")))
			{
				show = 0;
				
				Time.timeScale = 1;
				Cursor.lockState = CursorLockMode.Locked;
				
				Destroy (gameObject);
			}
		}
	
	}
	
	void OnTriggerEnter(Collider coll) 
	{
		// Only a collider whose GameObject is named gg opens the page.
		if (coll.name == "gg")
		{
			pgs.enabled = true;
			
			if (num == 5 && gg_s.cry_count < 1)
			{
				gg_s.add_cry();
			}
			
			show = 1;
		}
	}
	
	/// <summary>
	/// Losing focus while a page is shown destroys this trigger and leaves timeScale as it is.
	/// </summary>
	void OnApplicationFocus (bool in_focus)
	{
		if (in_focus == false && show == 1)
		{
			Destroy (gameObject);
		}
	}
}
