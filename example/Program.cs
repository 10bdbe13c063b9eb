using System;
using UnityEngine;

/// <summary>
/// The start: builds the "menu" scene, clicks New game and then a difficulty as a player would,
/// and prints what each screen shows and the result. PlayerPrefs are kept in playerprefs.txt.
/// </summary>
public static class Program {
	static void show(string title){
		Console.WriteLine("== " + title + " (level \"" + Application.loadedLevelName + "\")");
		foreach (string t in MenuScene.texts()) Console.WriteLine("   " + t.Replace("\n", " / "));
	}
	public static void Main(){
		Host.Reset(true);
		Host.RegisterScene("menu", MenuScene.build);
		Application.LoadLevel("menu");
		Host.Frames(12);
		show("Main menu");

		MenuScene.click(GameObject.Find("new"));
		Host.Frames(10);
		if (GameObject.Find("yes") != null){
			show("Overwrite question");
			MenuScene.click(GameObject.Find("yes"));
			Host.Frames(10);
		}
		MenuScene.point_at(GameObject.Find("demon"));
		Host.Frames(2);
		show("Difficulty");

		MenuScene.click(GameObject.Find("demon"));
		Console.WriteLine("== Result: level \"" + Application.loadedLevelName + "\" loaded, CW4_mode = " + PlayerPrefs.GetFloat("CW4_mode"));
		PlayerPrefs.Save();
	}
}
