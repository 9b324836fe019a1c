/*
 * Tests of the main menu's settings, language choice, upgrades display, coin shop and system
 * messages. Each test starts the game afresh and taps buttons by name; the swipe helper feeds
 * pointer positions frame by frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {

	static void OpenSettings(System.Action before = null) {
		Game.Start(before, 100);
		Game.Tap("ButtonSettings");
		Game.Frames(60);
	}

	/// <summary>
	/// Press at fromX, move in five equal steps at height 300, then release. From 700 to 500 that
	/// is 40 pixels per frame.
	/// </summary>
	static void Drag(string from, float fromX, float toX) {
		Host.pointed = Game.Find(from);
		Host.pointer = new Vector3(fromX, 300f, 0f);
		Host.MouseDown();
		Host.Frame();
		for (int i = 1; i <= 5; i++) {
			Host.pointer = new Vector3(fromX + (toX - fromX) * i / 5f, 300f, 0f);
			Host.Frame();
		}
		Host.MouseUp();
		Host.Frame();
	}

	[Fact]
	public void SettingsTurnMusicAndSoundOffByTapAndTheNextStartKeepsThemOff() {
		OpenSettings();
		Assert.True(SoundManager.activeObject.music.isPlaying);
		Game.Tap("MusicButtonBGD");
		Game.Tap("SoundButtonBGD");
		Assert.False(SoundManager.musicOn);
		Assert.False(SoundManager.soundOn);
		Assert.False(SoundManager.activeObject.music.isPlaying);
		int music = PlayerPrefs.GetInt("musicOn"), sound = PlayerPrefs.GetInt("soundOn");
		Game.NoErrors();

		// The new start keeps only what is copied into it here, so the two saved prefs stand in
		// for what a phone would keep between launches.
		Game.Start(() => {
			PlayerPrefs.SetInt("musicOn", music);
			PlayerPrefs.SetInt("soundOn", sound);
		});
		Assert.False(SoundManager.musicOn);
		Assert.False(SoundManager.soundOn);
		Assert.False(SoundManager.activeObject.music.isPlaying);
		Game.NoErrors();
	}

	[Fact]
	public void ResetTutorialInTheSettingsMakesTheNextPlayATutorialRun() {
		OpenSettings(() => PlayerPrefs.SetInt("Tutorial", 1));
		Game.Tap("ResetTut");
		Assert.False(PlayerPrefs.HasKey("Tutorial"));
		Game.Tap("CancelSettings");
		Game.Frames(60);
		Game.NoErrors();
		Game.Tap("Play");
		Assert.True(CameraFollow.tutorijalBool);
	}

	[Fact]
	public void TappingFrenchThenArabicInTheSettingsChangesTheMenuTextsAndIsSaved() {
		OpenSettings();
		string englishPlay = Game.Text("Play");
		Game.Tap("Language_fr");
		Game.Frames(60);
		Assert.Equal("Français", LanguageManager.languageName);
		Assert.Equal("Français", Game.Text("LanguageText"));
		Assert.Equal("Jouer", Game.Text("Play"));
		Assert.Equal("_fr", PlayerPrefs.GetString("choosenLanguage"));

		Game.Tap("Language_uae");
		Game.Frames(60);
		Assert.Equal("_uae", PlayerPrefs.GetString("choosenLanguage"));
		Assert.Equal(LanguageManager.languageName, Game.Text("LanguageText"));
		Assert.Equal(LanguageManager.playText, Game.Text("Play"));
		// The Arabic text must use the presentation forms U+FE70 to U+FEFF, that is, letters
		// already shaped for display.
		Assert.Contains(Game.Text("Play"), c => c >= '\uFE70' && c <= '\uFEFF');
		Assert.NotEqual(englishPlay, Game.Text("Play"));
		Game.NoErrors();
	}

	[Fact]
	public void AnUnknownSavedLanguageKeepsTheTextsAsTheyWere() {
		Game.Start(() => PlayerPrefs.SetString("choosenLanguage", "_xx"), 100);
		Assert.Equal("Play", Game.Text("Play"));
		Assert.Equal("Missions", LanguageManager.missionsText);
		Assert.Equal(string.Empty, LanguageManager.languageName);
		Game.NoErrors();
	}

	[Fact]
	public void ScrollingTheLanguageListSnapsToALanguageAndChoosesIt() {
		OpenSettings();
		Drag("InterfaceBGDCSettings", 700f, 500f);
		Game.Frames(100);
		Assert.NotEqual("_en", LanguageManager.chosenLanguage);
		Assert.Contains(LanguageManager.chosenLanguage, LanguageManager.avaiableLanguages);
		Assert.Equal(LanguageManager.chosenLanguage, PlayerPrefs.GetString("choosenLanguage"));
		Assert.Equal(LanguageManager.languageName, Game.Text("LanguageText"));
		Assert.Equal(LanguageManager.playText, Game.Text("Play"));
		Assert.NotEqual("Play", Game.Text("Play"));
		Game.NoErrors();
	}

	[Fact]
	public void UpgradesMenuShowsTheLevelOfEachUpgrade() {
		Game.Start(() => {
			PlayerPrefs.SetInt("railUnlocked", 1);
			PlayerPrefs.SetInt("crateLevel", 2);
			PlayerPrefs.SetInt("shieldLevel", 6);
		}, 100);
		Game.Tap("ButtonUpgrades");
		Game.Frames(60);
		Assert.True(Game.Find("RailText").renderer.enabled);
		Assert.True(Game.Find("Raillvl1").renderer.enabled);
		Assert.Equal(new[] { true, true, false, false, false, false }, Levels("Cratelvl"));
		Assert.Equal(new[] { true, true, true, true, true, true }, Levels("Shieldlvl"));
		Assert.Equal(new[] { false, false, false, false, false, false }, Levels("Warplvl"));
		Assert.False(Game.Find("WarpText").renderer.enabled);
		Assert.Equal(LanguageManager.crateText, Game.Text("CrateText"));
		Game.NoErrors();
	}

	/// <summary>
	/// One renderer flag for each of the six level marks, in order.
	/// </summary>
	static bool[] Levels(string name) {
		return Enumerable.Range(1, 6).Select(i => Game.Find(name + i).renderer.enabled).ToArray();
	}

	[Fact]
	public void ShopCoinPacksAddTheirCoins() {
		Game.Start(() => PlayerPrefs.SetInt("coins", 10), 100);
		Game.Tap("ButtonCoin");
		Game.Frames(60);
		int[] added = new[] { "BronzePack", "SilverPack", "GoldenPack", "PlatinumPack" }.Select(pack => {
			int before = CoinManager.coins;
			Game.Tap(pack);
			return CoinManager.coins - before;
		}).ToArray();
		Assert.Equal(new[] { 5000, 10000, 30000, 99999 }, added);
		Assert.Equal(CoinManager.coins, PlayerPrefs.GetInt("coins"));
		Assert.Equal(CoinManager.coins.ToString(), Game.Text("CoinsText"));
		Game.Tap("CancelShop");
		Game.Tap("BronzePack");
		Assert.Equal(145009, CoinManager.coins);
		Game.NoErrors();
	}

	[Fact]
	public void SystemMessagesShowTheirTextOneAfterAnother() {
		Game.Start(null, 100);
		Animator animator = SystemMessaging.Show.transform.GetChild(0).GetComponent<Animator>();
		SystemMessaging.Show.LongerMessage("long one");
		Game.Frames(5);
		Assert.Equal("long one", MissionTests.SystemText());
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("SystemMesage2"));
		SystemMessaging.Show.RegularMessage("short one");
		Game.Frames(50);
		Assert.Equal("long one", MissionTests.SystemText());
		animator.Play("Idle");
		Game.Frames(30);
		Assert.Equal("short one", MissionTests.SystemText());
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("SystemMesage"));
		SystemMessaging.Show.LongerMessage("next");
		Game.Frames(50);
		Assert.Equal("short one", MissionTests.SystemText());
		Game.NoErrors();
	}
}
