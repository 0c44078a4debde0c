using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Boot chain, splash, saved progress, localisation, sounds, the touch-zone menu, debug and frame rate.</summary>
public class BootTests : GameTest
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "boot-tests.prefs");

	public BootTests()
	{
		File.Delete(prefs);
	}

	/// <summary>The app is closed (Unity writes PlayerPrefs then) and started again with the same prefs file.</summary>
	void Restart(params string[] args)
	{
		PlayerPrefs.Save();
		Host.Reset();
		NewProcess();
		Run(new[] { "--prefs", prefs }.Concat(args).ToArray());
	}

	[Fact]
	public void BootPlaysIntroSetsUpAndLandsInTutorialThenInMenu()
	{
		Run("--prefs", prefs, "seconds:4");
		AssertPrinted("[audio] introstart");
		AssertPrinted("[ads] initialise YOUR_UNITY_ADS_GAME_ID");
		Assert.Single(Host.Lines, "[store] start");
		Assert.Equal(new[] { "[scene] Intro", "[scene] AudioScene", "[scene] LA0" }, Host.Lines.Where(l => l.StartsWith("[scene]")));
		Assert.Equal(0, PlayerPrefs.GetInt(PrefsManager.SHOW_TUTORIAL_PREF_KEY, 1));
		Assert.True(PrefsManager.getBoolPrefValue(PrefsManager.SOUND_PREF_KEY, false) && PrefsManager.getBoolPrefValue(PrefsManager.MUSIC_PREF_KEY, false) && PrefsManager.getBoolPrefValue(PrefsManager.BLOOD_PREF_KEY, false));

		Restart("seconds:4");
		Assert.Equal("MenuNewUI", Host.SceneName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ProgressSettingsAndPurchasesAreThereInTheNextRun()
	{
		Run("--prefs", prefs, "seconds:4");
		Savings.saveRecord(1, 2, 250);
		Savings.saveRecord(1, 2, 180);
		Savings.unlockLevel(1, 3);
		Savings.saveAchievement(1, 2, 1);
		SoundManager.SetSoundEnabled(false);
		SmartIAPAgent.RaisePurchaseCompleted(new SmartIAPReceipt { sku = PurchaseManager.SKU_VALUEPACK2 });

		Restart("seconds:4");
		AssertPrinted("[log] Sound False");
		Assert.False(SoundManager.SOUNDS_ARE_ON);
		Assert.Equal(250, Savings.getRecord(1, 2));
		Assert.Equal(1, Savings.getStars(1, 2));
		Assert.False(Savings.isLocked(1, 3));
		Assert.True(Savings.isLocked(1, 4));
		Assert.Equal(new[] { false, true, false }, Savings.getAchievements(1, 2));
		Assert.True(PurchaseManager.HasPurchasedWorldLevelPack(2) && PurchaseManager.HasRemovedAds());
		Assert.False(PurchaseManager.HasPurchasedWorldLevelPack(1));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SplashAnimatesItsLogosAndHoldsTheMenuFor9Point8ScaledSeconds()
	{
		Run("Splash", "seconds:6.5");
		Assert.Equal(5.5f, GameObject.Find("Water").transform.position.y);
		Assert.True(GameObject.Find("Water").transform.position.x > 100);
		Assert.InRange(GameObject.Find("MidanexLogo").transform.position.z, 0.1f, 12.9f);
		Assert.Equal(new Vector3(3, 0, 0), GameObject.Find("DaltaraCircle").transform.position);
		Assert.Equal(Vector3.one, GameObject.Find("DaltaraCircle").transform.localScale);
		Assert.True(GameObject.Find("DaltaraOutline").GetComponent<BuildCircleMesh>().endAngle > 0);
		Assert.NotEqual(0f, GameObject.Find("Protons").transform.rotation.eulerAngles.z);
		Assert.Equal(new Vector3(170, 170, 1), GameObject.Find("Icon").transform.localScale);
		Image circle = GameObject.Find("Circle").GetComponent<Image>(), radial = GameObject.Find("Radial").GetComponent<Image>();
		Assert.Equal((1f, 0f, new Vector3(1.5f, 1.5f, 1)), (circle.fillAmount, circle.color.a, circle.transform.localScale));
		Assert.Equal((1f, new Vector3(1.2f, 1.2f, 1)), (radial.fillAmount, radial.transform.localScale));
		Assert.Equal(1.2f, Time.timeScale);

		Host.Seconds(1.5f);
		Assert.Equal("Splash", Host.SceneName);
		Host.Seconds(0.25f);
		Assert.Equal("MainMenu", Host.SceneName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TouchZonesPanTheCameraAndStartALevelWithItsMusic()
	{
		Run("MainMenu", "frames:10");
		// A finger held for a few frames on the left: the start zone and the left twin's jump (a jump
		// begun in a frame with no physics step after it counts as landed at once, and a held finger
		// starts it again).
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Stationary, TouchPhase.Ended })
		{
			Host.Touches.Add(new Touch(1, new Vector2(0.25f * Screen.width, 0.5f * Screen.height), phase));
			Host.Frame();
		}
		Host.Seconds(1);
		Assert.Equal(250f, Camera.main.transform.position.x);
		// The left twin jumped into its trigger box, which turns the twin camera.
		Assert.True(GameObject.Find("Twin Camera").transform.position.x > 5);

		Program.Step("tap:right");
		AssertPrinted("[music] ompa1");
		AssertPrinted("[scene] LA1");
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData(SystemLanguage.English, "Play", "Finish with exactly 10 jumps")]
	[InlineData(SystemLanguage.Norwegian, "Spill", "Fullfør med nøyaktig 10 hopp")]
	[InlineData(SystemLanguage.German, "Play", "Finish with exactly 10 jumps")]
	public void TextsFollowTheSystemLanguage(SystemLanguage language, string play, string jumps)
	{
		Host.Language = language;
		Assert.Equal(play, LocalizationManager.GetString("Play"));
		Assert.Equal(language == SystemLanguage.Norwegian ? "Norsk" : "English", Localization.language);
		Assert.Equal(jumps, new W1L1LevelAchievements().GetAchievementTexts()[0]);

		Run("MenuNewUI");
		AssertPrinted("[screen] PlayLabel: " + play);
	}

	[Fact]
	public void SoundsAndMusicFollowTheirSwitches()
	{
		SoundManager.SetSoundEnabled(true);
		SoundManager.PlaySound(SoundManager.SoundType.Jump);
		SoundManager.SetSoundEnabled(false);
		SoundManager.PlaySound(SoundManager.SoundType.DoubleJump);
		SoundManager.PlayGong();
		Assert.Equal(new[] { "[audio] Jump" }, Host.Lines.Where(l => l.StartsWith("[audio] ")));

		SoundManager.PlayMenuMusic(true);
		SoundManager.SetMusicEnabled(false);
		SoundManager.PlayMenuMusic(true);
		Assert.Equal(new[] { "[music] flute1", "[music] stop" }, Host.Lines.Where(l => l.StartsWith("[music] ")));
	}

	[Fact]
	public void DebugPanelButtonsDriveTheHudBesideTheFpsLabel()
	{
		Run("Debug", "frames:30", "gui:+ Star", "gui:Paused", "gui:Show Info View");
		AssertPrinted("[log] UIController going from Playing to Paused");
		Assert.True(Scorekeeping.paused);
		Assert.Equal(1, Object.FindObjectOfType<ScoreBoard>().numStars);
		AssertPrinted("[screen] textLabel: GHOST!");
		AssertPrinted("[screen] 60 fps");

		Program.Step("gui:Win/Unlock");
		AssertPrinted("[log] UIController going from Paused to Done");
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData("fps:45", 0)]
	[InlineData("fps:20", 3)]
	public void SlowFramesSwitchOffBloomThenSceneryGroups(string fps, int stage)
	{
		Run("Debug", "frames:10", fps, "frames:600");
		Assert.Equal(stage == 0, Camera.main.GetComponent<FastBloom>().enabled);
		Assert.Equal(stage > 0, Printed("[log] FastBloom disabled"));
		Assert.Equal(new[] { stage < 1, stage < 2, stage < 3, stage < 3 }, new[] { "Clouds", "Hills", "Trees", "Birds" }.Select(n => GameObject.Find(n) != null));
		Assert.EndsWith("(L" + stage + ")", Host.GuiTexts.Last());
		Assert.Empty(Host.Exceptions);
	}
}
