using UnityEngine;

/// <summary>
/// Unity's part for the "chapter_select" scene, which is not written here: the camera that moves
/// along the eight entries (chapters and bosses in turn, 10 units apart in Z), the entry label, the
/// arrow, Begin, Back and mode widgets, and the controllers.
/// </summary>
public static class ChapterScene {
	public static void build(){
		MenuScene.controllers();
		var entries = new GameObject[8];
		for (int i = 0; i < 8; i++){
			entries[i] = new GameObject("entry" + i);
			entries[i].transform.position = new Vector3(0, 0, i * 10);
		}
		var cam = new GameObject("Main Camera");
		cam.transform.position = new Vector3(0, 1, -5);
		cam.AddComponent<chapter_camera_s>().some_obj = entries;
		MenuScene.widget(null, "chapter_text", "", -250).GetComponent<pgs>().ImageSettings.button = false;
		MenuScene.widget<arrow_left_s>(null, "arrow_left", "<", -160);
		MenuScene.widget<arrow_right_s>(null, "arrow_right", ">", -80);
		MenuScene.widget<begin_s>(null, "begin", "Begin", 0).image = new Texture2D { name = "cover" };
		MenuScene.widget<back_to_menu_s>(null, "back", "Back to menu", 80);
		MenuScene.widget<mode_text_s>(null, "mode_text", "", 160).GetComponent<pgs>().ImageSettings.button = false;
	}
}
