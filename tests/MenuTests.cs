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

	[Fact]
	public void LaterStartKeepsTheSavedValuesAndFillsOnlyAMissingInstallDate() {
		string printed = Start("firstrun=no", "sound=off", "levellocked=5", "newbonus=yes", "newstory=yes");
		Assert.DoesNotContain("First_Launch", printed);
		Assert.Equal("off", PlayerPrefs.GetString("sound"));
		Assert.Equal(5, PlayerPrefs.GetInt("levellocked"));
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("installdate"));
		Assert.Equal(0, Find("SpriteNew").GetComponent<PackedSprite>().playingAnim);
		Assert.Equal(0, Find("SpriteNew2").GetComponent<PackedSprite>().playingAnim);
	}

	[Fact]
	public void TogglesShowTheSavedSettingAndATapSwitchesAndSavesIt() {
		Start();
		UIStateToggleBtn sound = Find("Button_Main_Sound").GetComponent<UIStateToggleBtn>();
		Assert.Equal("On", sound.StateName);
		Assert.Equal("Off", Find("Button_Main_Vibrate").GetComponent<UIStateToggleBtn>().StateName);
		Run("Button_Main_Sound", "Button_Main_Vibrate");
		Assert.Equal(("off", "on", 0f), (PlayerPrefs.GetString("sound"), PlayerPrefs.GetString("vibrate"), AudioListener.volume));

		Printed(() => MenuScene.Load());
		Assert.Equal("Off", Find("Button_Main_Sound").GetComponent<UIStateToggleBtn>().StateName);
		Assert.Equal("On", Find("Button_Main_Vibrate").GetComponent<UIStateToggleBtn>().StateName);
		Run("Button_Main_Sound", "Button_Main_Vibrate");
		Assert.Equal(("on", "off", 1f), (PlayerPrefs.GetString("sound"), PlayerPrefs.GetString("vibrate"), AudioListener.volume));
	}

	[Fact]
	public void LevelMapOpensTheLevelsBelowTheLockedOne() {
		Start("firstrun=no", "levellocked=4");
		UIButton level3 = Find("ButtonLevel3").GetComponent<UIButton>();
		Assert.Equal(("3", "Brown", "Level3"), (level3.Text, level3.look, level3.methodToInvoke));
		Assert.Null(Find("ButtonLocked3"));
		Assert.Null(Find("ButtonLevel4"));
		Assert.NotNull(Find("ButtonLocked4"));
		Assert.Null(Find("SpriteGift2"));
		Assert.NotNull(Find("SpriteGift3"));
	}

	[Theory]
	[InlineData(4, 5)]
	[InlineData(8, 9)]
	[InlineData(12, 13)]
	public void ChapterGatesHideTheLevelsPastThem(int lockedLevel, int firstHidden) {
		Start("firstrun=no", "levellocked=" + lockedLevel);
		Assert.NotNull(Find("ButtonLocked" + (firstHidden - 1)));
		Assert.NotNull(Find("SpriteArrow" + (firstHidden - 1)));
		Assert.Null(Find("ButtonLocked" + firstHidden));
		Assert.Null(Find("SpriteArrow" + firstHidden));
		Assert.Null(Find("SpriteGift" + firstHidden));
	}

	[Fact]
	public void LevelButtonsTakeThePawOfTheirMedal() {
		Start("firstrun=no", "levellocked=5", "1=bronze", "2=silver", "3=gold");
		string[] looks = { "Bronze", "Silver", "Gold", "Brown" };
		for (int i = 1; i <= 4; i++)
			Assert.Equal(looks[i - 1], Find("ButtonLevel" + i).GetComponent<UIButton>().look);
	}

	static string[] Collectibles(int count, params string[] prefs) {
		string[] found = new string[count + prefs.Length];
		prefs.CopyTo(found, 0);
		for (int level = 1, n = 0; n < count; level++)
			if (LevelsClass.levelCollectibles[level] != string.Empty)
				found[prefs.Length + n++] = "bonus" + level + "=found";
		return found;
	}

	[Fact]
	public void Level16OpensWhenAllTwelveCollectiblesAreFound() {
		Start(Collectibles(12, "firstrun=no", "16=gold"));
		Assert.Equal("yes", PlayerPrefs.GetString("bonuslevel"));
		UIButton level16 = Find("ButtonLevel16").GetComponent<UIButton>();
		Assert.Equal(("16", "Gold", "Level16"), (level16.Text, level16.look, level16.methodToInvoke));
		Assert.Null(Find("ButtonLocked16"));

		Start(Collectibles(11, "firstrun=no", "levellocked=13"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString("bonuslevel"));
		Assert.Null(Find("ButtonLevel16"));
		Assert.Null(Find("ButtonLocked16"));
		Assert.Null(Find("SpriteArrow16"));

		Start(Collectibles(11, "firstrun=no", "levellocked=14"));
		Assert.Null(Find("ButtonLevel16"));
		Assert.NotNull(Find("ButtonLocked16"));
	}

	[Theory]
	[InlineData(9, false, false)]
	[InlineData(10, true, false)]
	[InlineData(13, true, false)]
	[InlineData(14, true, true)]
	public void EndlessLevelsOpenPastTheirThresholds(int lockedLevel, bool easy, bool hard) {
		Start("firstrun=no", "levellocked=" + lockedLevel);
		Assert.Equal((easy, hard), (Find("ButtonEndlessEasy") != null, Find("ButtonEndlessHard") != null));
		Assert.Equal((easy, hard), (Find("SpriteArrow17") != null, Find("SpriteArrow18") != null));
	}

	[Fact]
	public void CollectibleMeshesStayBlackUntilFound() {
		Start("firstrun=no", "levellocked=4", "bonus2=found");
		MainMenu menu = Find("MainMenu").GetComponent<MainMenu>();
		Assert.NotSame(menu.blackMaterial, Find("bonus2_mesh").renderer.material);
		Assert.Same(menu.blackMaterial, Find("bonus3_mesh").renderer.material);
	}

	[Fact]
	public void AchievementsUncoverTheEarnedOnesAndShowTheSnappedText() {
		Start("achieve_3=yes");
		Assert.Null(Find("Dark_Achieve_3"));
		Assert.NotNull(Find("Dark_Achieve_4"));
		Run("ScrollList_Achievements 2");
		Assert.Equal(LevelsClass.achieveTexts[3], Find("Label_Achieve_Description").GetComponent<SpriteText>().Text);
	}

	[Theory]
	[InlineData(1.5, null)]
	[InlineData(2.5, "return_2nd_day")]
	[InlineData(3.5, "return_3rd_day")]
	[InlineData(4.5, "return_4th_day")]
	[InlineData(5.5, null)]
	public void ReturnDaysCompleteTheirAction(double daysAgo, string action) {
		string printed = Start("firstrun=no", "installdate=" + DateTime.Now.AddDays(-daysAgo));
		if (action == null)
			Assert.DoesNotContain("Muneris", printed);
		else
			Assert.Contains("Muneris action " + action + Environment.NewLine, printed);
	}

	[Fact]
	public void EarnedWallpapersAreWrittenOnceAndSavedToTheGallery() {
		Start();
		string folder = Directory.GetDirectories("/mnt/sdcard", "*Wallpapers")[0];
		foreach (string old in Directory.GetFiles(folder, "*_wp9.png"))
			File.Delete(old);
		string printed = Start("wp9=yes");
		string file = Directory.GetFiles(folder, "*_wp9.png")[0];
		Assert.Equal(File.ReadAllBytes(Directory.GetFiles(AppContext.BaseDirectory + "Resources/Wallpapers", "*_wp9.png")[0]), File.ReadAllBytes(file));
		Assert.Contains("Gallery", printed);
		Assert.Contains(file, printed);

		File.WriteAllBytes(file, new byte[] { 1 });
		Assert.DoesNotContain("Gallery", Start("wp9=yes"));
		Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(file));
	}
}
