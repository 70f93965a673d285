// The example host: plays the Unity player's part for the main menu. It loads the menu scene, then reads
// commands from standard input, one a frame, and prints the current panel and the labels when they change.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the main menu scene as named game objects with GUI components, points each tappable
/// control at the MainMenu script, and then drives that script one frame per command. Load must run
/// before Frame, because Frame sends its messages to the menu that Load makes. Show reads
/// MainMenu's static panel managers and the two label objects. It keeps the last printed value of
/// each in shown, so the output lists only changes.
/// </summary>
public static class MenuScene {
	static readonly List<GameObject> objects = new List<GameObject>();
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
	static MainMenu menu;

	static GameObject Make(string name, string tag = null) {
		GameObject obj = new GameObject(name) { tag = tag };
		objects.Add(obj);
		return obj;
	}

	static T Make<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();

	/// <summary>
	/// Makes a control whose tap sends method to the menu script; a null method gives a control
	/// that only passes pointer events. menu must already be set, which Load does before it makes
	/// any control.
	/// </summary>
	static T Control<T>(string name, string method, string tag = null) where T : UIControl, new() {
		T control = Make(name, tag).AddComponent<T>();
		control.methodToInvoke = method;
		control.script = menu;
		return control;
	}

	static UIPanelManager Panels(string name, params string[] panels) {
		UIPanelManager manager = Make<UIPanelManager>(name);
		foreach (string panel in panels)
			manager.panels.Add(Make<UIPanel>(panel));
		return manager;
	}

	// Makes the objects of the menu scene, then sends Awake to the menu.
	public static MainMenu Load() {
		// Destroy drops the old objects from the scene list, so on a repeated Load,
		// GameObject.Find, which returns the first match, reaches the new objects and not those of
		// the previous load.
		objects.ForEach(MonoBehaviour.Destroy);
		objects.Clear();
		GameObject menuObject = Make("MainMenu");
		menu = menuObject.AddComponent<MainMenu>();
		menuObject.AddComponent<AudioSource>();
		menu.blackMaterial = new Material();

		Make("ScaleBG", "ScaleBG");
		Make("ScaleObject");
		Make("GlowEffect");
		foreach (int n in new[] { 1, 5, 9, 13, 15, 16 })
			Make<PackedSprite>("Dark_Wallpaper_" + n);
		Make<PackedSprite>("SpriteNew");
		Make<PackedSprite>("SpriteNew2");
		Panels("PanelManager", "PanelMain", "PanelLevelSelect", "PanelBonus", "PanelPopupExit", "PanelPopupLoading",
			"PanelPopupCracked").BringIn("PanelMain");
		Panels("SubPanelManager", "SubPanelCollectibles", "SubPanelAchieve", "SubPanelWallpapers");
		Control<UIStateToggleBtn>("Button_Main_Sound", "ButtonSound").states = new[] { "On", "Off" };
		Control<UIStateToggleBtn>("Button_Main_Vibrate", "ButtonVibrate").states = new[] { "On", "Off" };
		Make<SpriteText>("Label_Collectibles_Info");
		Make<SpriteText>("Label_Achieve_Description");
		UIScrollList achievements = Make<UIScrollList>("ScrollList_Achievements");
		for (int i = 0; i < 24; i++) {
			achievements.items.Add(new UIListItem(i));
			Make("Dark_Achieve_" + (i + 1));
		}
		Control<UIButton>("Button_Main_Play", "ButtonPlay");
		Control<UIButton>("Button_Main_Bonus", "ButtonBonus", "ScaleButton");
		Control<UIButton>("Button_Main_Story", "ButtonStory", "ScaleButton");
		Control<UIButton>("Button_Back", "ButtonMenuMain", "ScaleButton");
		foreach (string medal in new[] { "Bronze", "Silver", "Gold", "Brown" })
			Control<UIButton>("ButtonPaw" + medal, null).look = medal;
		Control<UIButton>("ButtonEndlessEasy", "LevelEndlessEasy");
		Control<UIButton>("ButtonEndlessHard", "LevelEndlessHard");
		// Open buttons exist for levels 1 to 16, and locked buttons and arrows for all 18. Gifts
		// exist for 1 to 15, and meshes only for levels whose levelCollectibles entry is not
		// empty, so levels 1, 5 and 9 get none.
		for (int i = 1; i <= 18; i++) {
			if (i <= 16)
				Control<UIButton>("ButtonLevel" + i, null);
			Control<UIButton>("ButtonLocked" + i, null);
			Make("SpriteArrow" + i);
			if (i <= 15)
				Make("SpriteGift" + i);
			if (i <= 15 && LevelsClass.levelCollectibles[i] != string.Empty)
				Make<Renderer>("bonus" + i + "_mesh");
		}
		Make<UIPanelTab>("PanelTab_Collectibles");
		Make<UIPanelTab>("PanelTab_Achievements");
		Make<UIPanelTab>("PanelTab_Wallpapers");

		// Awake is sent only once every object exists, so any lookup by name made during it can
		// reach the whole scene.
		menuObject.SendMessage("Awake");
		shown.Clear();
		Show();
		return menu;
	}

	// One frame: the command, then Update and the due repeating calls.
	public static void Frame(string command) {
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The first word picks the target. For example, "ScrollList_Achievements 2" snaps the
		// achievement list to its item at index 2, a control's name taps that control, and any
		// other word goes to the menu as a message.
		GameObject target = words.Length > 0 ? GameObject.Find(words[0]) : null;
		// Escape counts only as the whole command, and it holds the key for this one frame.
		if (command == "Escape")
			Input.held.Add(KeyCode.Escape);
		else if (target?.GetComponent<UIScrollList>() is UIScrollList list)
			list.Snap(int.Parse(words[1]));
		else if (target?.GetComponent<UIControl>() is UIControl control)
			control.Tap();
		else if (words.Length > 0)
			menu.gameObject.SendMessage(words[0]);
		// Printing before Update as well shows a panel that the command brings in, even when
		// Update replaces it in the same frame.
		Show();
		menu.gameObject.SendMessage("Update");
		menu.RunDueInvokes();
		Input.held.Clear();
		Show();
	}

	static void Show() {
		string panel = MainMenu.panelMgr.CurrentPanel.name;
		if (panel == "PanelBonus")
			panel += " > " + MainMenu.bonusPanelMgr.CurrentPanel?.name;
		Show("Panel", panel);
		Show("Label_Collectibles_Info", GameObject.Find("Label_Collectibles_Info").GetComponent<SpriteText>().Text);
		Show("Label_Achieve_Description", GameObject.Find("Label_Achieve_Description").GetComponent<SpriteText>().Text);
	}

	static void Show(string what, string value) {
		// An unseen heading reads as null, so a first value prints unless it is null too, which
		// keeps a label with no text yet silent.
		if (shown.GetValueOrDefault(what) != value)
			Console.WriteLine(what + ": " + (shown[what] = value));
	}

	public static void Main() {
		Load();
		// Each trimmed line is one frame; a blank line still runs Update and the due repeating
		// calls.
		for (string line; (line = Console.ReadLine()) != null; )
			Frame(line.Trim());
		PlayerPrefs.Save(); // as the player does on quit
	}
}
