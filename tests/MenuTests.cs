/*
 * xUnit tests drive the main menu through MenuScene as the host does. Each test resets the saved
 * prefs and MainMenu's static flags, seeds key=value prefs, loads the scene, and then runs
 * commands one frame each. It checks the panels, the objects, the prefs and the printed lines.
 * Printed swaps Console.Out, so the lines that Flurry, Muneris, LoadLevel and the gallery write
 * become a string the tests can assert on. PlayerPrefs, the scene list, the console and MainMenu's
 * statics are shared by the whole process, so parallel runs are turned off. One test starts the
 * built example as a child process to see a real exit.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {
	// A clean install with the given saved values ("key=value"), the menu scene loaded; returns what it printed.
	static string Start(params string[] prefs) {
		// DeleteAll also deletes PlayerPrefs.txt, so a value that an earlier test saved cannot
		// leak into this one.
		PlayerPrefs.DeleteAll();
		// These statics outlive a load, so each test puts them back to their starting values
		// itself.
		MainMenu.bringPlay = MainMenu.bringBonus = MainMenu.bringMain = false;
		MainMenu.selBonusPanel = "SubPanelCollectibles";
		foreach (string pref in prefs)
			PlayerPrefs.SetString(pref.Split('=')[0], pref.Split('=')[1]);
		return Printed(() => MenuScene.Load());
	}

	/// <summary>
	/// Each command is one frame, and the output of all the frames is returned as one string.
	/// </summary>
	static string Run(params string[] commands) => Printed(() => Array.ForEach(commands, MenuScene.Frame));

	static string Printed(Action action) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			action();
		}
		finally {
			// Restored in finally, so a failing action does not leave later tests writing into a
			// dead StringWriter.
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	static GameObject Find(string name) => GameObject.Find(name);
	static string Panel => MainMenu.panelMgr.CurrentPanel.name;

	[Fact]
	public void FreshInstallSavesTheDefaults() {
		// The empty command runs one frame that sends nothing but still runs Update and the due
		// repeating calls.
		string printed = Start() + Run("");
		foreach (string pref in new[] { "firstrun=no", "sound=on", "vibrate=off", "rated=no", "newbonus=no", "newstory=no" })
			Assert.Equal(pref.Split('=')[1], PlayerPrefs.GetString(pref.Split('=')[0]));
		Assert.Equal(2, PlayerPrefs.GetInt("levellocked"));
		Assert.Equal(12, PlayerPrefs.GetInt("storystop"));
		Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("installdate"), CultureInfo.InvariantCulture)).Duration() < TimeSpan.FromMinutes(1));
		Assert.Contains("Flurry First_Launch", printed);
		// The fixed 800 by 480 screen gives 800 / 480 × 0.753 ≈ 1.255.
		Assert.Equal(((float)Screen.width / Screen.height) * 0.753f, Find("ScaleBG").transform.localScale.x);
		Assert.False(Find("SpriteNew").active);
		Assert.False(Find("SpriteNew2").active);
		Assert.Equal(1.05f, Find("Button_Main_Play").transform.localScale.x);
		Assert.Equal("PanelMain", Panel);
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

		// Reloading without DeleteAll keeps the prefs in memory, so the toggles start from the
		// values the taps just saved.
		Printed(() => MenuScene.Load());
		Assert.Equal("Off", Find("Button_Main_Sound").GetComponent<UIStateToggleBtn>().StateName);
		Assert.Equal("On", Find("Button_Main_Vibrate").GetComponent<UIStateToggleBtn>().StateName);
		Run("Button_Main_Sound", "Button_Main_Vibrate");
		Assert.Equal(("on", "off", 1f), (PlayerPrefs.GetString("sound"), PlayerPrefs.GetString("vibrate"), AudioListener.volume));
	}

	[Fact]
	public void LevelMapOpensTheLevelsBelowTheLockedOneWithThePawOfTheirMedal() {
		// With levellocked=7, levels 1 to 6 are open. Levels 4 to 6 have no medal pref, and the
		// expected look for them is Brown.
		Start("firstrun=no", "levellocked=7", "1=bronze", "2=silver", "3=gold");
		string[] looks = { "Bronze", "Silver", "Gold", "Brown", "Brown", "Brown" };
		for (int i = 1; i <= 6; i++) {
			UIButton level = Find("ButtonLevel" + i).GetComponent<UIButton>();
			Assert.Equal((i.ToString(), looks[i - 1], "Level" + i), (level.Text, level.look, level.methodToInvoke));
			Assert.Null(Find("ButtonLocked" + i));
		}
		Assert.Null(Find("ButtonLevel7"));
		Assert.NotNull(Find("ButtonLocked7"));
		Assert.Null(Find("SpriteGift5"));
		Assert.NotNull(Find("SpriteGift6"));
	}

	[Theory]
	[InlineData(4, 5)]
	[InlineData(8, 9)]
	[InlineData(12, 13)]
	public void ChapterGatesHideTheLevelsPastThem(int lockedLevel, int firstHidden) {
		// For example, lockedLevel 4 keeps ButtonLocked4 and SpriteArrow4 but removes the locked
		// button, arrow and gift of level 5.
		Start("firstrun=no", "levellocked=" + lockedLevel);
		Assert.NotNull(Find("ButtonLocked" + (firstHidden - 1)));
		Assert.NotNull(Find("SpriteArrow" + (firstHidden - 1)));
		Assert.Null(Find("ButtonLocked" + firstHidden));
		Assert.Null(Find("SpriteArrow" + firstHidden));
		Assert.Null(Find("SpriteGift" + firstHidden));
	}

	/// <summary>
	/// Appends "bonusN=found" for the first count levels that have a collectible, after the given
	/// prefs. Level 1 is empty, so count 12 covers levels 2, 3, 4, 6, 7, 8 and 10 to 15, all of
	/// them, while 11 stops at 14. count must not exceed 12, or the loop runs past the array.
	/// </summary>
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
		// All twelve are found here, which is expected to set bonuslevel and open level 16 with
		// its medal look.
		Start(Collectibles(12, "firstrun=no", "16=gold"));
		Assert.Equal("yes", PlayerPrefs.GetString("bonuslevel"));
		UIButton level16 = Find("ButtonLevel16").GetComponent<UIButton>();
		Assert.Equal(("16", "Gold", "Level16"), (level16.Text, level16.look, level16.methodToInvoke));
		Assert.Null(Find("ButtonLocked16"));

		// With only eleven found, level 16 is absent entirely at levellocked 13 and shows as
		// locked from 14.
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
		// The endless buttons and their arrows, 17 for easy and 18 for hard, appear together; easy
		// comes from levellocked 10 and hard from 14.
		Assert.Equal((easy, hard), (Find("ButtonEndlessEasy") != null, Find("ButtonEndlessHard") != null));
		Assert.Equal((easy, hard), (Find("SpriteArrow17") != null, Find("SpriteArrow18") != null));
	}

	[Fact]
	public void CollectibleMeshesStayBlackUntilFound() {
		Start("firstrun=no", "levellocked=4", "bonus2=found");
		MainMenu menu = Find("MainMenu").GetComponent<MainMenu>();
		// Reference checks: only a found collectible's mesh gets a material other than the shared
		// blackMaterial.
		Assert.NotSame(menu.blackMaterial, Find("bonus2_mesh").renderer.material);
		Assert.Same(menu.blackMaterial, Find("bonus3_mesh").renderer.material);
	}

	[Fact]
	public void AchievementsUncoverTheEarnedOnesAndShowTheSnappedText() {
		Start("achieve_3=yes");
		Assert.Null(Find("Dark_Achieve_3"));
		Assert.NotNull(Find("Dark_Achieve_4"));
		// List item indexes start at 0 while achieveTexts starts at 1, so snapping to index 2
		// expects the text of achievement 3.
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
		// The install date is written daysAgo days back in invariant culture. For example, 2.5
		// expects return_2nd_day, while 1.5 and 5.5 expect no Muneris line. The trailing newline
		// keeps a longer action name from matching.
		string printed = Start("firstrun=no", "installdate=" + DateTime.Now.AddDays(-daysAgo).ToString(CultureInfo.InvariantCulture));
		if (action == null)
			Assert.DoesNotContain("Muneris", printed);
		else
			Assert.Contains("Muneris action " + action + Environment.NewLine, printed);
	}

	[Fact]
	public void InstallDateSavedUnderOneLocaleIsReadUnderAnother() {
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Thai culture uses the Buddhist calendar, so a date written with the current culture
		// would read about 543 years off when parsed as invariant.
		CultureInfo.CurrentCulture = new CultureInfo("th-TH");
		try {
			Start();
		}
		finally {
			CultureInfo.CurrentCulture = culture;
		}
		// The second load runs under the original culture and must still find a date within a
		// minute of now.
		Printed(() => MenuScene.Load());
		Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("installdate"), CultureInfo.InvariantCulture)).Duration() < TimeSpan.FromMinutes(1));
	}

	[Fact]
	public void EarnedWallpapersAreWrittenOnceAndSavedToTheGallery() {
		Start();
		// The wallpaper folder is looked up after a first load, under persistentDataPath, which is
		// the working directory here.
		string folder = Directory.GetDirectories(Application.persistentDataPath, "*Wallpapers")[0];
		// Old copies of wallpaper 9 are removed so the next load has to write it again.
		foreach (string old in Directory.GetFiles(folder, "*_wp9.png"))
			File.Delete(old);
		string printed = Start("wp9=yes");
		string file = Directory.GetFiles(folder, "*_wp9.png")[0];
		Assert.Equal(File.ReadAllBytes(Directory.GetFiles(AppContext.BaseDirectory + "Resources/Wallpapers", "*_wp9.png")[0]), File.ReadAllBytes(file));
		Assert.Contains("Gallery", printed);
		Assert.Contains(file, printed);

		// Overwriting the saved file with one byte shows that a later load keeps an existing file:
		// it neither copies it again nor sends it to the gallery.
		File.WriteAllBytes(file, new byte[] { 1 });
		Assert.DoesNotContain("Gallery", Start("wp9=yes"));
		Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(file));
	}

	[Fact]
	public void BackKeyOpensTheExitPopupOnMainElseGoesBackToMainIgnoringRepeats() {
		Start();
		Run("Escape");
		Assert.Equal("PanelPopupExit", Panel);
		// A second Escape right after the first is ignored; after waiting 350 ms, the third one
		// goes back to the main panel.
		Run("Escape");
		Assert.Equal("PanelPopupExit", Panel);
		Thread.Sleep(350);
		Run("Escape");
		Assert.Equal("PanelMain", Panel);
	}

	[Fact]
	public void PlayOpensTheScaledMapWithTheCurrentLevelBlinking() {
		Start("firstrun=no", "levellocked=5");
		Run("Button_Main_Play");
		Assert.Equal("PanelLevelSelect", Panel);
		Vector3 scale = Find("ScaleObject").transform.localScale;
		Assert.Equal((1f, MainMenu.screenScale, MainMenu.screenScale), (scale.x, scale.y, scale.z));
		// With levellocked=5, level 4 is the current level, and its button is expected at 1.15.
		Assert.Equal(1.15f, Find("ButtonLevel4").transform.localScale.x);
	}

	[Fact]
	public void OpenLevelShowsTheLoadingPopupAndLoadsItsSceneThenBringsBackTheMap() {
		Start("firstrun=no", "levellocked=5");
		// The loading popup is printed by the mid-frame Show, before Update brings the map back.
		string printed = Run("ButtonLevel3");
		Assert.Contains("LoadLevel Scene_Level_3", printed);
		Assert.Contains("Panel: PanelPopupLoading", printed);
		Assert.Equal("PanelLevelSelect", Panel);
	}

	[Theory]
	[InlineData(2, "Level2", null)]
	[InlineData(15, "Level16", null)]
	[InlineData(9, "LevelEndlessEasy", null)]
	[InlineData(10, "LevelEndlessEasy", "Scene_Level_Endless_Easy")]
	[InlineData(13, "LevelEndlessHard", null)]
	[InlineData(14, "LevelEndlessHard", "Scene_Level_Endless_Hard")]
	public void LevelsStartOnlyWhenOpen(int lockedLevel, string message, string scene) {
		// The message names no object, so it goes straight to the menu; empty output means no
		// scene loaded and no panel changed. For example, LevelEndlessEasy loads nothing at
		// levellocked 9 but loads its scene at 10.
		Start("firstrun=no", "levellocked=" + lockedLevel);
		string printed = Run(message);
		if (scene == null)
			Assert.Equal(string.Empty, printed);
		else
			Assert.Contains("LoadLevel " + scene, printed);
	}

	[Fact]
	public void Level16StartsWithTheBonusLevel() {
		Start("firstrun=no", "levellocked=15", "bonuslevel=yes");
		Assert.Contains("LoadLevel Scene_Level_16", Run("Level16"));
	}

	[Fact]
	public void FirstLevelStartsWithTheStoryWhileLevel2IsLocked() {
		Start();
		// A fresh install has levellocked 2, so level 1 starts the story, with storystart 0 and
		// storyend 8.
		Assert.Contains("LoadLevel Scene_00_Story", Run("ButtonLevel1"));
		Assert.Equal((0, 8), (PlayerPrefs.GetInt("storystart"), PlayerPrefs.GetInt("storyend")));
	}

	[Fact]
	public void CrackedInstallGetsThePopupFromLevel6On() {
		Start("firstrun=no", "levellocked=11");
		// Set after the load, so only the level messages see it: level 6 and the easy endless
		// level are blocked, while level 5 still loads.
		MainMenu.isCracked = true;
		string printed = Run("Level6");
		Assert.DoesNotContain("LoadLevel", printed);
		Assert.Contains("Panel: PanelPopupCracked", printed);
		Assert.Equal(string.Empty, Run("LevelEndlessEasy"));
		Assert.Contains("LoadLevel Scene_Level_5", Run("Level5"));
	}

	[Theory]
	[InlineData("SubPanelCollectibles", 0)]
	[InlineData("SubPanelAchieve", 1)]
	[InlineData("SubPanelWallpapers", 2)]
	public void BonusOpensOnTheSelectedSubPanelWithItsTab(string subPanel, int tab) {
		Start("firstrun=no", "levellocked=7", "newbonus=yes");
		// Set before the tap, and expected back at SubPanelCollectibles afterwards. The chosen tab
		// gets state 0 and the others 1.
		MainMenu.selBonusPanel = subPanel;
		Assert.Contains("Panel: PanelBonus > " + subPanel, Run("ButtonBonus"));
		string[] tabs = { "PanelTab_Collectibles", "PanelTab_Achievements", "PanelTab_Wallpapers" };
		for (int i = 0; i < 3; i++)
			Assert.Equal(i == tab ? 0 : 1, Find(tabs[i]).GetComponent<UIPanelTab>().state);
		Assert.Equal("SubPanelCollectibles", MainMenu.selBonusPanel);
		Assert.Equal("no", PlayerPrefs.GetString("newbonus"));
		// Cover 5 is transparent only when the wallpaper sub-panel opens, since levellocked 7
		// earns two wallpapers.
		Assert.Equal(tab == 2 ? 0 : 1, Find("Dark_Wallpaper_5").GetComponent<PackedSprite>().Color.a);
	}

	[Theory]
	[InlineData(2, 0)]
	[InlineData(3, 1)]
	[InlineData(7, 2)]
	[InlineData(11, 3)]
	[InlineData(15, 4)]
	[InlineData(17, 5)]
	[InlineData(18, 6)]
	public void WallpapersUncoverTheEarnedOnes(int lockedLevel, int earned) {
		Start("firstrun=no", "levellocked=" + lockedLevel);
		MainMenu.selBonusPanel = "SubPanelWallpapers";
		Run("ButtonBonus");
		int[] covers = { 1, 5, 9, 13, 15, 16 };
		for (int i = 0; i < 6; i++)
			Assert.Equal(i < earned ? 0 : 1, Find("Dark_Wallpaper_" + covers[i]).GetComponent<PackedSprite>().Color.a);
	}

	[Theory]
	[InlineData(5, 8)]
	[InlineData(6, 14)]
	[InlineData(10, 19)]
	[InlineData(14, 24)]
	[InlineData(17, 32)]
	public void StoryEndsAtTheProgressStep(int lockedLevel, int storyEnd) {
		Start("firstrun=no", "levellocked=" + lockedLevel, "newstory=yes");
		// The audio position set here is expected in mainAudioPos after the story button is
		// tapped.
		Find("MainMenu").GetComponent<AudioSource>().time = 42;
		Assert.Contains("LoadLevel Scene_00_Story", Run("Button_Main_Story"));
		Assert.Equal((0, storyEnd, "no"), (PlayerPrefs.GetInt("storystart"), PlayerPrefs.GetInt("storyend"), PlayerPrefs.GetString("newstory")));
		Assert.Equal(42, MainMenu.mainAudioPos);
		Assert.Equal("PanelPopupLoading", Panel);
	}

	[Fact]
	public void CollectibleTextsShowAndTheTabClearsThem() {
		Start();
		// Sent as a message, since no object has that name. Lamp is level 2's collectible, so the
		// text ends with "Level 2".
		Run("BonusLamp");
		SpriteText label = Find("Label_Collectibles_Info").GetComponent<SpriteText>();
		Assert.Equal("A simple table lamp\nLevel 2", label.Text);
		Run("ButtonTabCollectibles");
		Assert.Equal(string.Empty, label.Text);
	}

	[Fact]
	public void LinksOpenTheStoreSearchAndThePrivacyPolicy() {
		Start();
		Assert.StartsWith("Flurry ButtonMoreGarfield_pressed" + Environment.NewLine + "OpenURL http://search.", Run("ButtonMoreGarfield"));
		Assert.Matches("^OpenURL http://.*/privacy-policy-android/", Run("ButtonPrivacyPolicy"));
	}

	[Fact]
	public void ExitYesEndsTheProcessAndNoGoesBackToMain() {
		// The built example runs in a new temporary directory, so its PlayerPrefs.txt is its own.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Directory.CreateTempSubdirectory().FullName
		};
		using Process example = Process.Start(start);
		// ButtonExitYes must end the process before ButtonPlay runs. No map is ever printed, the
		// exit code is nonzero, and the sound=off set by the first tap is still saved to the file.
		example.StandardInput.Write("Button_Main_Sound\nButtonExitYes\nButtonPlay\n");
		example.StandardInput.Close();
		string printed = example.StandardOutput.ReadToEnd();
		// Waits at most 30 seconds for the child to exit.
		Assert.True(example.WaitForExit(30000));
		Assert.Contains("Panel: PanelMain", printed);
		Assert.DoesNotContain("PanelLevelSelect", printed);
		Assert.NotEqual(0, example.ExitCode);
		Assert.Contains("sound=off", File.ReadAllText(Path.Combine(start.WorkingDirectory, "PlayerPrefs.txt")));

		Start();
		Run("Escape", "ButtonExitNo");
		Assert.Equal("PanelMain", Panel);
	}

	[Fact]
	public void ScaleButtonsShrinkOnPressAndComeBackOnReleaseOrTap() {
		Start();
		UIButton button = Find("Button_Main_Bonus").GetComponent<UIButton>();
		// Each ending event, release, release off or tap, must bring the scale back to 1 after a
		// press shrinks it to 0.9.
		foreach (POINTER_INFO.INPUT_EVENT end in new[] { POINTER_INFO.INPUT_EVENT.RELEASE, POINTER_INFO.INPUT_EVENT.RELEASE_OFF, POINTER_INFO.INPUT_EVENT.TAP }) {
			button.Pointer(POINTER_INFO.INPUT_EVENT.PRESS);
			Assert.Equal(0.9f, button.transform.localScale.x);
			button.Pointer(end);
			Assert.Equal(1f, button.transform.localScale.x);
		}
	}

	[Theory]
	[InlineData("bringPlay", "PanelLevelSelect")]
	[InlineData("bringBonus", "PanelBonus")]
	[InlineData("bringMain", "PanelMain")]
	public void BackFromAnotherSceneOpensThatPanelOnTheNextFrameOnce(string flag, string panel) {
		PlayerPrefs.DeleteAll();
		// The public static flag is set by name through reflection before the load.
		typeof(MainMenu).GetField(flag).SetValue(null, true);
		Printed(() => MenuScene.Load());
		Assert.Equal("PanelMain", Panel);
		Run("Escape"); // opens the exit popup first, so that going back to PanelMain shows too

		// After one frame the flagged panel is current, and the flag is cleared so this happens
		// only once.
		Assert.Equal(panel, Panel);
		Assert.False((bool)typeof(MainMenu).GetField(flag).GetValue(null));
	}
}
