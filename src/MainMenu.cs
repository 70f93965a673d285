using UnityEngine;
using System.IO;
using System;
using System.Diagnostics;

public class MainMenu : MonoBehaviour {
	private SpriteText text1Inst;
	private SpriteText text2Inst;
	private SpriteText text3Inst;
	
	private UIStateToggleBtn soundButton;
	private UIStateToggleBtn vibrateButton;
	private UIButton levelButton;
	private UIButton tempButton;
	
	private bool buttonsOut;
	private UIPanel exitPanel;
	private SpriteText achieveDescription;
	
	public static UIPanelManager panelMgr;
	public static UIPanelManager bonusPanelMgr;
	
	public static string levelName = "Scene_00_Main";
	public static int levelNumber;
	public static bool bringSplash = true;
	public static bool bringPlay = false;
	public static bool bringMain = false;
	public static bool bringBonus = false;
	public static bool bringUpgrade = false;
	public static bool bringShop = false;
	public static SpriteText upgradeText;
	public static float screenScale;
	public static int lockedLevel;
	public static float exitTimer;
	public static SpriteText labelCollectibles;

	public Material blackMaterial;
	private UIScrollList achieveScrollList;
	public static float mainAudioPos;
	
	public static string selBonusPanel = "SubPanelCollectibles";
	private GameObject[] scaleButtonObj;
	private UIButton[] scaleButton;
	private GameObject scaleObj;
	public static GameObject currentLevelButton;
	public static GameObject playButton;
	public static GameObject glowEffect;

	private PackedSprite newSprite;
	private PackedSprite newSprite2;
	private GameObject dark1;
	private GameObject dark2;
	private GameObject dark3;
	private GameObject dark4;
	private GameObject dark5;
	private GameObject dark6;
	private UIPanelTab[] tab;

	public static bool isCracked = false;
		
	void Awake () {
		#if (UNITY_ANDROID || UNITY_IPHONE)
		Application.targetFrameRate = 50;
		if(!Screen.fullScreen)
			Screen.fullScreen = !Screen.fullScreen;
		#endif
		
		Time.timeScale = 1;
		exitTimer = 0;
		screenScale = ((float)Screen.width/Screen.height) * 0.753f;
		GameObject[] objScaleBG1 = GameObject.FindGameObjectsWithTag("ScaleBG");
		foreach(GameObject scaleBG1 in objScaleBG1)
			scaleBG1.transform.localScale = new Vector3(screenScale, screenScale, 1);
		
		
		// Get playerPrefs
		InitPlayerPrefs();
		lockedLevel = PlayerPrefs.GetInt("levellocked");
		
		scaleObj = GameObject.Find("ScaleObject");
		glowEffect = GameObject.Find("GlowEffect");

		dark1 = GameObject.Find("Dark_Wallpaper_1");
		dark2 = GameObject.Find("Dark_Wallpaper_5");
		dark3 = GameObject.Find("Dark_Wallpaper_9");
		dark4 = GameObject.Find("Dark_Wallpaper_13");
		dark5 = GameObject.Find("Dark_Wallpaper_15");
		dark6 = GameObject.Find("Dark_Wallpaper_16");
	
		newSprite = GameObject.Find("SpriteNew").GetComponent("PackedSprite") as PackedSprite;
		if(PlayerPrefs.GetString("newbonus") == "yes") {
			newSprite.PlayAnim(0);
		}
		else {
			newSprite.gameObject.active = false;
		}
		newSprite2 = GameObject.Find("SpriteNew2").GetComponent("PackedSprite") as PackedSprite;
		if(PlayerPrefs.GetString("newstory") == "yes") {
			newSprite2.PlayAnim(0);
		}
		else {
			newSprite2.gameObject.active = false;
		}
		
		panelMgr = GameObject.Find("PanelManager").gameObject.GetComponent("UIPanelManager") as UIPanelManager;
		bonusPanelMgr = GameObject.Find("SubPanelManager").gameObject.GetComponent("UIPanelManager") as UIPanelManager;
		
		soundButton = GameObject.Find("Button_Main_Sound").GetComponent("UIStateToggleBtn") as UIStateToggleBtn;
		vibrateButton = GameObject.Find("Button_Main_Vibrate").GetComponent("UIStateToggleBtn") as UIStateToggleBtn;
		labelCollectibles = GameObject.Find("Label_Collectibles_Info").GetComponent("SpriteText") as SpriteText;
		achieveDescription = GameObject.Find("Label_Achieve_Description").GetComponent("SpriteText") as SpriteText;
		achieveScrollList = GameObject.Find("ScrollList_Achievements").GetComponent("UIScrollList") as UIScrollList;
		achieveScrollList.AddItemSnappedDelegate(ScrollListSnappedDelegate);
		
		if(PlayerPrefs.GetString("sound") == "on") {
			soundButton.SetToggleState("On");
			AudioListener.volume = 1;
		} 
		if(PlayerPrefs.GetString("sound") == "off") {
			soundButton.SetToggleState("Off");
			AudioListener.volume = 0;
		} 
		vibrateButton.SetToggleState(PlayerPrefs.GetString("vibrate") == "on" ? "On" : "Off");

		scaleButtonObj = GameObject.FindGameObjectsWithTag("ScaleButton");
		scaleButton = new UIButton[scaleButtonObj.Length];
		
		int i = 0;
		foreach(GameObject go in scaleButtonObj) {
			scaleButton[i] = go.GetComponent("UIButton") as UIButton;
			scaleButton[i].AddInputDelegate(ButtonInputDelegate);
			++i;
		}
		isCracked = false;
		
		for(int i2 = 1 ; i2 < 25 ; i2++) {
			if(PlayerPrefs.GetString("achieve_" + i2.ToString()) == "yes") {
				GameObject darkAchieve = GameObject.Find("Dark_Achieve_" + i2);
				Destroy(darkAchieve);
			}
		}
		
		int collcount = 0;
		for(int i2 = 1; i2 < 16 ; i2++) {
			levelButton = GameObject.Find("ButtonLevel" + i2).GetComponent("UIButton") as UIButton;
			tempButton = GameObject.Find("ButtonLocked" + i2).GetComponent("UIButton") as UIButton;
			GameObject arrow = GameObject.Find("SpriteArrow" + i2);
			GameObject giftSprite = GameObject.Find("SpriteGift" + i2);
			if(lockedLevel > i2 + 1 && giftSprite != null)
				Destroy(giftSprite);
			
			if(lockedLevel < i2 + 1) {
				Destroy(levelButton.gameObject);
				
				if(lockedLevel < 14 && i2 > 12) {
					Destroy(tempButton.gameObject);
					Destroy(arrow);
					if(giftSprite != null)
						Destroy(giftSprite);
				}
				if(lockedLevel < 10 && i2 > 8) {
					Destroy(tempButton.gameObject);
					Destroy(arrow);
					if(giftSprite != null)
						Destroy(giftSprite);
				}
				if(lockedLevel < 6 && i2 > 4) {
					Destroy(tempButton.gameObject);
					Destroy(arrow);
					if(giftSprite != null)
						Destroy(giftSprite);
				}
			}
			else {
				Destroy(tempButton.gameObject);
				string levelMedal = PlayerPrefs.GetString(i2.ToString());
				if(levelMedal == "bronze") {
					tempButton = GameObject.Find("ButtonPawBronze").GetComponent("UIButton") as UIButton;
				}
				else if(levelMedal == "silver") {
					tempButton = GameObject.Find("ButtonPawSilver").GetComponent("UIButton") as UIButton;
				}
				else if(levelMedal == "gold") {
					tempButton = GameObject.Find("ButtonPawGold").GetComponent("UIButton") as UIButton;
				}
				else {
					tempButton = GameObject.Find("ButtonPawBrown").GetComponent("UIButton") as UIButton;	
				}
				tempButton.Text = i2.ToString();
				levelButton.Copy(tempButton);
				levelButton.methodToInvoke = "Level" + i2;
			}

			if(LevelsClass.levelCollectibles[i2] != string.Empty) {
				if(PlayerPrefs.GetString("bonus" + i2) != "found") {
					Renderer meshRenderer = GameObject.Find("bonus" + i2 + "_mesh").renderer;
					meshRenderer.material = blackMaterial;
				}
				else 
					++collcount;
			}
		}
		
		if(collcount == 12) {
			PlayerPrefs.SetString("bonuslevel", "yes");
			
			tempButton = GameObject.Find("ButtonLocked16").GetComponent("UIButton") as UIButton;
			Destroy(tempButton.gameObject);
			
			string levelMedal = PlayerPrefs.GetString("16");
			if(levelMedal == "bronze") {
				tempButton = GameObject.Find("ButtonPawBronze").GetComponent("UIButton") as UIButton;
			}
			else if(levelMedal == "silver") {
				tempButton = GameObject.Find("ButtonPawSilver").GetComponent("UIButton") as UIButton;
			}
			else if(levelMedal == "gold") {
				tempButton = GameObject.Find("ButtonPawGold").GetComponent("UIButton") as UIButton;
			}
			else {
				tempButton = GameObject.Find("ButtonPawBrown").GetComponent("UIButton") as UIButton;	
			}
			tempButton.Text = "16";
			levelButton = GameObject.Find("ButtonLevel16").GetComponent("UIButton") as UIButton;
			levelButton.Copy(tempButton);
			levelButton.methodToInvoke = "Level16";
		}
		else if(lockedLevel <= 13) {
			tempButton = GameObject.Find("ButtonLocked16").GetComponent("UIButton") as UIButton;
			Destroy(tempButton.gameObject);		
			tempButton = GameObject.Find("ButtonLevel16").GetComponent("UIButton") as UIButton;
			Destroy(tempButton.gameObject);		
			GameObject arrow = GameObject.Find("SpriteArrow16");
			Destroy(arrow);
		}
		else {
			tempButton = GameObject.Find("ButtonLevel16").GetComponent("UIButton") as UIButton;
			Destroy(tempButton.gameObject);					
		}




		if(lockedLevel <= 9) {
			tempButton = GameObject.Find("ButtonLocked17").GetComponent("UIButton") as UIButton;
			Destroy(tempButton.gameObject);		
			tempButton = GameObject.Find("ButtonEndlessEasy").GetComponent("UIButton") as UIButton;
			Destroy(tempButton.gameObject);		
			GameObject arrow = GameObject.Find("SpriteArrow17");
			Destroy(arrow);
		}
		else {
			tempButton = GameObject.Find("ButtonLocked17").GetComponent("UIButton") as UIButton;
			Destroy(tempButton.gameObject);					
		}





		if(lockedLevel <= 13) {
			tempButton = GameObject.Find("ButtonLocked18").GetComponent("UIButton") as UIButton;
			Destroy(tempButton.gameObject);		
			tempButton = GameObject.Find("ButtonEndlessHard").GetComponent("UIButton") as UIButton;
			Destroy(tempButton.gameObject);		
			GameObject arrow = GameObject.Find("SpriteArrow18");
			Destroy(arrow);
		}
		else {
			tempButton = GameObject.Find("ButtonLocked18").GetComponent("UIButton") as UIButton;
			Destroy(tempButton.gameObject);					
		}




		
		
		DateTime installDate = DateTime.Parse(PlayerPrefs.GetString("installdate"), System.Globalization.CultureInfo.InvariantCulture);
		DateTime now = DateTime.Now;
		
		if(DateTime.Compare(installDate.AddDays(5), now) > 0) {
			if(DateTime.Compare(installDate.AddDays(4), now) < 0) {
				Muneris.CompleteAction("return_4th_day");
			}
			else if(DateTime.Compare(installDate.AddDays(3), now) < 0) {
				Muneris.CompleteAction("return_3rd_day");
			}		
			else if(DateTime.Compare(installDate.AddDays(2), now) < 0) {
				Muneris.CompleteAction("return_2nd_day");
			}		
		}	

		string folderPath = Application.persistentDataPath + "/garfieldWallpapers";
		if(!Directory.Exists(folderPath)) {
			Directory.CreateDirectory(folderPath);
		}
		Texture2D wallpaperTexture;

		if(PlayerPrefs.GetString("wp5") == "yes" && !File.Exists(folderPath + "/garfield_wp5.png")) {
			wallpaperTexture = Resources.Load("Wallpapers/garfield_wp5") as Texture2D;
			File.WriteAllBytes(folderPath + "/garfield_wp5.png", wallpaperTexture.EncodeToPNG());
			EtceteraAndroid.saveImageToGallery(folderPath + "/garfield_wp5.png", "GarfieldLevel5");
		}
		
		if(PlayerPrefs.GetString("wp9") == "yes" && !File.Exists(folderPath + "/garfield_wp9.png")) {
			wallpaperTexture = Resources.Load("Wallpapers/garfield_wp9") as Texture2D;
			File.WriteAllBytes(folderPath + "/garfield_wp9.png", wallpaperTexture.EncodeToPNG());
			EtceteraAndroid.saveImageToGallery(folderPath + "/garfield_wp9.png", "GarfieldLevel9");
		}
		
		if(PlayerPrefs.GetString("wp13") == "yes" && !File.Exists(folderPath + "/garfield_wp13.png")) {
			wallpaperTexture = Resources.Load("Wallpapers/garfield_wp13") as Texture2D;
			File.WriteAllBytes(folderPath + "/garfield_wp13.png", wallpaperTexture.EncodeToPNG());
			EtceteraAndroid.saveImageToGallery(folderPath + "/garfield_wp13.png", "GarfieldLevel13");
		}
		
		if(PlayerPrefs.GetString("wp1") == "yes" && !File.Exists(folderPath + "/garfield_wp1.png")) {
			wallpaperTexture = Resources.Load("Wallpapers/garfield_wp1") as Texture2D;
			File.WriteAllBytes(folderPath + "/garfield_wp1.png", wallpaperTexture.EncodeToPNG());
			EtceteraAndroid.saveImageToGallery(folderPath + "/garfield_wp1.png", "GarfieldLevel1");
		}
		
		if(PlayerPrefs.GetString("wp15") == "yes" && !File.Exists(folderPath + "/garfield_wp15.png")) {
			wallpaperTexture = Resources.Load("Wallpapers/garfield_wp15") as Texture2D;
			File.WriteAllBytes(folderPath + "/garfield_wp15.png", wallpaperTexture.EncodeToPNG());
			EtceteraAndroid.saveImageToGallery(folderPath + "/garfield_wp15.png", "GarfieldLevel15");
		}
		
		if(PlayerPrefs.GetString("wp16") == "yes" && !File.Exists(folderPath + "/garfield_wp16.png")) {
			wallpaperTexture = Resources.Load("Wallpapers/garfield_wp16") as Texture2D;
			File.WriteAllBytes(folderPath + "/garfield_wp16.png", wallpaperTexture.EncodeToPNG());
			EtceteraAndroid.saveImageToGallery(folderPath + "/garfield_wp16.png", "GarfieldLevel16");
		}
		
		string[] checkString = Directory.GetFiles(folderPath);
		wallpaperTexture = null;
					
		tab = new UIPanelTab[3];
		tab[0] = GameObject.Find("PanelTab_Collectibles").GetComponent<UIPanelTab>();
		tab[1] = GameObject.Find("PanelTab_Achievements").GetComponent<UIPanelTab>();
		tab[2] = GameObject.Find("PanelTab_Wallpapers").GetComponent<UIPanelTab>();

		currentLevelButton = GameObject.Find("ButtonLevel" + (lockedLevel - 1).ToString());
		playButton = GameObject.Find("Button_Main_Play");
		InvokeRepeating("BlinkPlayButton", 0, 0.8f);
	}
	
	
	
	private void InitPlayerPrefs() {
		if(PlayerPrefs.GetString("firstrun") != "no") {
			ReportClass.FlurryLogEvent("First_Launch");
			PlayerPrefs.SetString("firstrun", "no");
			PlayerPrefs.SetString("sound", "on");
			PlayerPrefs.SetString("vibrate", "off");
			PlayerPrefs.SetInt("levellocked", 2);
			PlayerPrefs.SetString("rated", "no");
			PlayerPrefs.SetString("installdate", System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
			PlayerPrefs.SetString("newbonus", "no");
			PlayerPrefs.SetString("newstory", "no");
			PlayerPrefs.SetInt("storystop", 12);
		}
		if(PlayerPrefs.GetString("installdate") == string.Empty) {
			PlayerPrefs.SetString("installdate", System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}
	
	void Update () {
		if(Input.GetKey(KeyCode.Escape)) {
			if(Time.realtimeSinceStartup > exitTimer + 0.3f) {
				exitTimer = Time.realtimeSinceStartup;
				if(panelMgr.CurrentPanel.name == "PanelMain") {
					panelMgr.BringIn("PanelPopupExit");
				}
				else {
					ButtonMenuMain();
				}
			}
		}
		
		if(bringPlay) {
			bringPlay = false;
			ButtonPlay();
		}
		else if(bringBonus) {
			ButtonBonus();
			bringBonus = false;
		}
		else if(bringMain) {
			ButtonMenuMain();
			bringMain = false;
		}
	}
	
	void ButtonMenuMain() {
		panelMgr.BringIn("PanelMain");
		if(PlayerPrefs.GetString("newbonus") == "yes") {
			newSprite.PlayAnim(0);
		}
		else {
			newSprite.gameObject.active = false;
		}
		if(PlayerPrefs.GetString("newstory") == "yes") {
			newSprite2.PlayAnim(0);
		}
		else {
			newSprite2.gameObject.active = false;
		}
	}
	
	void ButtonMoreGarfield() {
		#if UNITY_ANDROID
		ReportClass.FlurryLogEvent("ButtonMoreGarfield_pressed");
		Application.OpenURL("market://search?q=pub:Web Prancer");
		#else
		ReportClass.FlurryLogEvent("ButtonMoreGarfield_pressed");
		Application.OpenURL("http://search.itunes.apple.com/WebObjects/MZSearch.woa/wa/search?submit=seeAllLockups&media=software&term=%22Web%20Prancer%22");
		#endif
	}
	
	void ButtonBonus() {
		ReportClass.FlurryLogEvent("ButtonBonus_pressed");
		panelMgr.BringIn("PanelBonus");
		bonusPanelMgr.Dismiss();
		bonusPanelMgr.BringIn("SubPanelWallpapers");
		bonusPanelMgr.Dismiss();
		bonusPanelMgr.BringIn("SubPanelAchieve");
		bonusPanelMgr.Dismiss();
		bonusPanelMgr.BringIn("SubPanelCollectibles");
		bonusPanelMgr.Dismiss();
		bonusPanelMgr.BringIn(selBonusPanel);
		
		if(selBonusPanel == "SubPanelAchieve") {
			tab[0].SetState(1);
			tab[1].SetState(0);
			tab[2].SetState(1);
		}
		
		if(selBonusPanel == "SubPanelWallpapers") {
			ButtonWallpapers();
			tab[0].SetState(1);
			tab[1].SetState(1);
			tab[2].SetState(0);
			
		}
		
		if(selBonusPanel == "SubPanelCollectibles") {
			tab[0].SetState(0);
			tab[1].SetState(1);
			tab[2].SetState(1);
		}

		selBonusPanel = "SubPanelCollectibles";
		
		PlayerPrefs.SetString("newbonus", "no");
		
	}
	
	void ButtonWallpapers() {
		if(lockedLevel > 2) {
			dark1.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
		}
		if(lockedLevel > 6) {
			dark2.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
		}
		if(lockedLevel > 10) {
			dark3.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
		}
		if(lockedLevel > 14) {
			dark4.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
		}		
		if(lockedLevel > 16) {
			dark5.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
		}
		if(lockedLevel > 17) {
			dark6.GetComponent<PackedSprite>().Color = new Color(0,0,0,0);
		}
	}
	
	void ButtonPlay() {
		ReportClass.FlurryLogEvent("ButtonPlay_pressed");
		panelMgr.BringIn("PanelLevelSelect");
		scaleObj.transform.localScale = new Vector3(1, screenScale, screenScale);
		
		CancelInvoke("BlinkCurrentLevel");
		InvokeRepeating("BlinkCurrentLevel", 0, 0.6f);
	}
	
	void ButtonStory() {
		panelMgr.BringIn("PanelPopupLoading");
		ReportClass.FlurryLogEvent("ButtonStory_pressed");
		levelName = "Scene_00_Main";
		mainAudioPos = audio.time;
		PlayerPrefs.SetString("newstory", "no");
		PlayerPrefs.SetInt("storystart", 0);
		if(lockedLevel > 16) {
			PlayerPrefs.SetInt("storyend", 32);
		}
		else if(lockedLevel > 13) {
			PlayerPrefs.SetInt("storyend", 24);
		}
		else if(lockedLevel > 9) {
			PlayerPrefs.SetInt("storyend", 19);
		}
		else if(lockedLevel > 5) {
			PlayerPrefs.SetInt("storyend", 14);
		}
		else {
			PlayerPrefs.SetInt("storyend", 8);
		}
		Application.LoadLevel("Scene_00_Story");
	}
	
	void ButtonHeyZap() {
		
	}
	
	void ButtonPrivacyPolicy() {
		Application.OpenURL("http://galrelix.com/privacy-policy-android/");
	}
	
	void ButtonTabCollectibles() {
		labelCollectibles.Text = string.Empty;
	}
	
	void BonusLamp() {
		labelCollectibles.Text = "A simple table lamp\nLevel 2";
	}
	
	void BonusVase() {
		labelCollectibles.Text = "A decorative ceramic vase\nLevel 3";
	}
	
	void BonusPortrait() {
		labelCollectibles.Text = "A framed picture of Garfield\nLevel 4";
	}
	
	void BonusCookiejar() {
		labelCollectibles.Text = "Garfield couldn't keep his paws off this jar of yummy cookies\nLevel 6";
	}
	
	void BonusOvenmitts() {
		labelCollectibles.Text = "Neat kitchen item that protects you from hot pots and pans\nLevel 7";
	}
	
	void BonusLasagna() {
		labelCollectibles.Text = "Garfield's favorite dish\nLevel 8";
	}
	
	void BonusClock() {
		labelCollectibles.Text = "The loud alarm clock that spoils Garfield's nap\nLevel 10";
	}
	
	void BonusSocks() {
		labelCollectibles.Text = "Jon's multi-colored socks fresh from the drawer\nLevel 11";
	}
	
	void BonusTeddybear() {
		labelCollectibles.Text = "A cute teddy bear, but nothing compared to Pooky\nLevel 12";
	}
	
	void BonusFlowerpot() {
		labelCollectibles.Text = "One of Jon's flower pots from the garden\nLevel 13";
	}
	
	void BonusLarva() {
		labelCollectibles.Text = "A young garden bug\nLevel 14";
	}
	
	void BonusBird() {
		labelCollectibles.Text = "Garfield loves to chase these feathered critters in the backyard\nLevel 15";
	}
	
	void Level1() {
		levelName = "Scene_Level_1";
		levelNumber = 1;
		Loading();
	}
	
	void Level2() {
		levelName = "Scene_Level_2";
		levelNumber = 2;
		if(lockedLevel > levelNumber) {
			Loading();
		}
	}

	void Level3() {
		levelName = "Scene_Level_3";
		levelNumber = 3;
		if(lockedLevel > levelNumber) {
			Loading();
		}
	}

	void Level4() {
		levelName = "Scene_Level_4";
		levelNumber = 4;
		if(lockedLevel > levelNumber) {
			Loading();
		}
	}

	void Level5() {
		levelName = "Scene_Level_5";
		levelNumber = 5;
		if(lockedLevel > levelNumber) {
			Loading();
		}
	}

	void Level6() {
		levelName = "Scene_Level_6";
		levelNumber = 6;
		if(lockedLevel > levelNumber) {
			Loading();
		}
	}
	
	void Level7() {
		levelName = "Scene_Level_7";
		levelNumber = 7;
		if(lockedLevel > levelNumber) {
			Loading();
		}
	}
	
	void Level8() {
		levelName = "Scene_Level_8";
		levelNumber = 8;
		if(lockedLevel > levelNumber) {
			Loading();
		}
	}
	
	void Level9() {
		levelName = "Scene_Level_9";
		levelNumber = 9;
		if(lockedLevel > levelNumber) {
			Loading();
		}
		
	}
	
	void Level10() {
		levelName = "Scene_Level_10";
		levelNumber = 10;
		if(lockedLevel > levelNumber) {
			Loading();
		}
		
	}
	
	void Level11() {
		levelName = "Scene_Level_11";
		levelNumber = 11;
		if(lockedLevel > levelNumber) {
			Loading();
		}
		
	}
	
	void Level12() {
		levelName = "Scene_Level_12";
		levelNumber = 12;
		if(lockedLevel > levelNumber) {
			Loading();
		}
		
	}
	
	void Level13() {
		levelName = "Scene_Level_13";
		levelNumber = 13;
		if(lockedLevel > levelNumber) {
			Loading();
		}
		
	}
	
	void Level14() {
		levelName = "Scene_Level_14";
		levelNumber = 14;
		if(lockedLevel > levelNumber) {
			Loading();
		}
		
	}
	
	void Level15() {
		levelName = "Scene_Level_15";
		levelNumber = 15;
		if(lockedLevel > levelNumber) {
			Loading();
		}
	}
	
	void Level16() {
		levelName = "Scene_Level_16";
		levelNumber = 16;
		if(PlayerPrefs.GetString("bonuslevel") == "yes") { 
			Loading();
		}
	}
	
	void LevelEndlessEasy() {
		levelName = "Scene_Level_Endless_Easy";
		levelNumber = 17;
		if(lockedLevel > 9 && !CheckCracked()) {
			Loading();
		}
	}
	
	void LevelEndlessHard() {
		levelName = "Scene_Level_Endless_Hard";
		levelNumber = 18;
		if(lockedLevel > 13 && !CheckCracked()) {
			Loading();
		}
	}
	
	void Loading() {
		ReportClass.FlurryLogEvent("ButtonLevel" + levelNumber + "_pressed");
		if(!isCracked || levelNumber < 6) {
			bringPlay = true;
			panelMgr.BringIn("PanelPopupLoading");
			if(lockedLevel == 2) {
				levelName = "Scene_Level_1";
				levelNumber = 1;
				PlayerPrefs.SetInt("storystart", 0);
				PlayerPrefs.SetInt("storyend", 8);
				Application.LoadLevel("Scene_00_Story");
			}
			else {
				Application.LoadLevel(levelName);
			}
		}
		else {
			panelMgr.BringIn("PanelPopupCracked");
			ReportClass.FlurryLogEvent("CrackedPopupShowed");
		}
	}
	
	void ButtonSound() {
		if(soundButton.StateName == "Off") {
			AudioListener.volume = 0;
			PlayerPrefs.SetString("sound", "off");
		}
		else {
			AudioListener.volume = 1;
			PlayerPrefs.SetString("sound", "on");
		}
	}
	
	void ButtonVibrate() {
		if(vibrateButton.StateName == "Off") {
			PlayerPrefs.SetString("vibrate", "off");
		}
		else {
			PlayerPrefs.SetString("vibrate", "on");
		}
	}
	
	void ButtonExitYes() {
		PlayerPrefs.Save();
		Process.GetCurrentProcess().Kill();
	}
	
	void ButtonExitNo() {
		ButtonMenuMain();
	}
	
	void ButtonBarButton() {
		Vector3 current = new Vector3(0, -13, 0);
		if(buttonsOut) {
			buttonsOut = false;
		}
		else {
			current = new Vector3(0, 13, 0);
			buttonsOut = true;
		}
	}
	
	void ScrollListSnappedDelegate(IUIListObject obj) {
		achieveDescription.Text = LevelsClass.achieveTexts[obj.Index + 1];
	}
	
	void ButtonInputDelegate (ref POINTER_INFO ptr){
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			ptr.targetObj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF) {
			ptr.targetObj.transform.localScale = new Vector3(1, 1, 1);
		}
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			ptr.targetObj.transform.localScale = new Vector3(1, 1, 1);
		}
	}
	
	void BlinkCurrentLevel() {
		if(currentLevelButton != null) {
			if(currentLevelButton.transform.localScale.x > 1.01f) {
				currentLevelButton.transform.localScale = new Vector3(1, 1, 1);
			}
			else { 
				currentLevelButton.transform.localScale = new Vector3(1.15f, 1.15f, 1);
			}
		}
	}
	
	void BlinkPlayButton() {
		if(playButton.transform.localScale.x > 1.01f) {
			playButton.transform.localScale = new Vector3(1, 1, 1);
		}
		else { 
			playButton.transform.localScale = new Vector3(1.05f, 1.05f, 1);
		}
	}
	
	bool CheckCracked() {
		if(isCracked) {
			return true;
		}
		else {
			return false;
		}
	}
}
