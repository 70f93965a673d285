using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {
	// A clean install with the given saved values ("key=value"), the menu scene loaded; returns what it printed.
	static string Start(params string[] prefs) {
		PlayerPrefs.DeleteAll();
		MainMenu.bringPlay = MainMenu.bringBonus = MainMenu.bringMain = false;
		MainMenu.selBonusPanel = "SubPanelCollectibles";
		foreach (string pref in prefs)
			PlayerPrefs.SetString(pref.Split('=')[0], pref.Split('=')[1]);
		return Printed(() => MenuScene.Load());
	}

	static string Run(params string[] commands) => Printed(() => Array.ForEach(commands, MenuScene.Frame));

	static string Printed(Action action) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			action();
		}
		finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	static GameObject Find(string name) => GameObject.Find(name);

	[Fact]
	public void FreshInstallSavesTheDefaults() {
		string printed = Start() + Run("");
		foreach (string pref in new[] { "firstrun=no", "sound=on", "vibrate=off", "rated=no", "newbonus=no", "newstory=no" })
			Assert.Equal(pref.Split('=')[1], PlayerPrefs.GetString(pref.Split('=')[0]));
		Assert.Equal(2, PlayerPrefs.GetInt("levellocked"));
		Assert.Equal(12, PlayerPrefs.GetInt("storystop"));
		Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("installdate")) < TimeSpan.FromMinutes(1));
		Assert.Contains("Flurry First_Launch", printed);
		Assert.Equal((800f / 480f) * 0.753f, Find("ScaleBG").transform.localScale.x);
		Assert.False(Find("SpriteNew").active);
		Assert.False(Find("SpriteNew2").active);
		Assert.Equal(1.05f, Find("Button_Main_Play").transform.localScale.x);
		Assert.Equal("PanelMain", MainMenu.panelMgr.CurrentPanel.name);
	}
}
