/*
 * Runs level scenes through the start program and checks the level HUD, the game menu, the ads
 * screen and the tutorial from three sources: printed Host lines, the statics of Scorekeeping and
 * AdsCanvas, and components looked up in the live scene. Each test first gets GameTest's fresh
 * engine. It then turns the intro off, so a level starts at once. Most tests pass steps to Run,
 * then use Program.Step or Host.Frames to go on, so one scene plays several phases. Checks that
 * depend on random draws seed Random first, so their counts come out the same on each run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The level HUD: score, pause and countdown, the game menu's results and buttons, the ads screen, the tutorial.</summary>
public class HudTests : GameTest
{
	/// <summary>
	/// C# runs GameTest's constructor first, and its NewProcess sets startWithIntro to true; this
	/// constructor runs afterwards, so the intro stays off for every test here.
	/// </summary>
	public HudTests()
	{
		Scorekeeping.startWithIntro = false;
	}

	// With no tap the front twin runs into the box (8 %); the game menu takes clicks 2.3 s later.
	const string dieAndWaitForMenu = "frames:330";

	// AdsCanvas counts ads and promos shown in the session in statics; a new session starts with these.
	static void AdCounts(int ads, int promos)
	{
		// Both counters are private statics, so they are written by reflection. NewProcess resets
		// both to 0, so a test only calls this to start a session with other counts.
		SetStatic(typeof(AdsCanvas), "adsShown", ads);
		SetStatic(typeof(AdsCanvas), "tiredShown", promos);
	}

	/// <summary>
	/// The helpers below search the scene each time they are read, so they still find the right
	/// object after a reload.
	/// </summary>
	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
	static string Title { get { return Find<GameMenuCanvas>().title.text; } }
	static string TutorialText { get { return Find<TutorialCanvas>().tutorialText.text; } }
	/// <summary>
	/// Single throws unless exactly one twin has number 0.
	/// </summary>
	static float FrontX { get { return Object.FindObjectsOfType<NinjaTwin>().Single(t => t.twinNumber == 0).transform.position.x; } }
	/// <summary>
	/// Holds the scene loads in order. Tests compare the whole array, so an extra or a missing load
	/// fails them.
	/// </summary>
	static string[] Loads { get { return Host.Lines.Where(l => l.StartsWith("[scene]")).ToArray(); } }
	static int Count(string line) { return Host.Lines.Count(l => l == line); }

	// ---- HUD and game menu

	[Fact]
	public void PauseFreezesTheLevelAndPlayCountsThreeTwoOneGoThenResumes()
	{
		// Pauses after 30 frames, when the score has reached 3 %.
		Run("LA1", "frames:30", "click:PauseCanvas.pauseClick", "frames:30");
		AssertPrinted("[screen] title: Paused");
		AssertPrinted("[screen] scoreText: 3%");
		float x = FrontX;
		Host.Frames(60);
		Assert.Equal(x, FrontX);

		Program.Step("click:GameMenuCanvas.playClick");
		var counted = new List<string>();
		// Plays frames until Scorekeeping leaves pause, capped at 200 frames so a countdown that
		// never ends cannot hang the test. It records each non-empty countdown text once, in the
		// order it first appears.
		for (int i = 0; i < 200 && Scorekeeping.paused; i++)
		{
			Host.Frame();
			string text = Find<CountdownCanvas>().countDownText.text;
			if (text != "" && !counted.Contains(text)) counted.Add(text);
		}
		Assert.Equal(new[] { "3", "2", "1", "Go!" }, counted);
		// The twin must not move during the countdown; ten frames after it ends, it must be more
		// than 50 units further on.
		Assert.Equal(x, FrontX);
		Host.Frames(10);
		Assert.True(FrontX > x + 50);
		Assert.Equal("", Title);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AWonRunShowsAllThePercentTheStarsAndTheResultTitle()
	{
		Run(LevelTests.Script("LA1", 1180, LevelTests.winningTaps));

		AssertPrinted("[screen] scoreText: 100%");
		AssertPrinted("[screen] title: New level unlocked!");
		AssertPrinted("[screen] newAchievementText: New achievement!");
		ScoreCanvas score = Find<ScoreCanvas>();
		Assert.True(score.star1.GetBool("star") && score.star2.GetBool("star") && score.star3.GetBool("star"));
		Assert.Empty(Host.Exceptions);
	}

	// What NinjaLevel (the front twin at the end) and NinjaTwin (a death) call, on saved progress.
	[Theory]
	[InlineData("LB8", true, 0, 0, "You beat the game!")]
	[InlineData("LA8", true, 0, 0, "New world unlocked!")]
	[InlineData("LA1", true, 0, 0, "New level unlocked!")]
	[InlineData("LA4", true, 1, 150, "New record!")]        // LA5 open already
	[InlineData("LA4", true, 1, 400, "Victory!")]
	[InlineData("LA4", false, 0, 30, "New record!")]         // died at 40 %
	[InlineData("LA4", false, 0, 50, "Game over")]
	public void TheResultTitleSaysWhatTheRunEarned(string scene, bool won, int stars, int record, string title)
	{
		// Opening level 5 means winning LA4 unlocks nothing new, so the title depends only on the
		// record. A win is worth 100 plus 100 per star: 1 star gives 200, which beats 150 but not
		// 400. A death keeps the 40 %, which beats 30 but not 50.
		Savings.unlockLevel(1, 5);
		if (record > 0) Savings.saveRecord(1, 4, record);
		// Two frames let the scene start. The run then ends by calling setPercent(100) for a win
		// or gameOver for a death, without any play.
		Run(scene, "frames:2");
		Scorekeeping.stars = stars;
		Scorekeeping.percent = 40;
		if (won) Scorekeeping.setPercent(100);
		else Scorekeeping.gameOver();
		// Two more frames let the game menu take the result before its title and title shadow are
		// read.
		Host.Frames(2);

		Assert.Equal(title, Title);
		Assert.Equal(title, Find<GameMenuCanvas>().titleShadow.text);
	}

	// The record panels show the saved record while paused: up to 100 as a percent, above in stars.
	[Theory]
	[InlineData(40, "40%", 0)]
	[InlineData(100, "100%", 0)]
	[InlineData(300, "", 2)]
	public void ThePausedMenuShowsTheRecordAsPercentOrStars(int record, string text, int stars)
	{
		Savings.saveRecord(1, 1, record);
		Run("LA1", "frames:2", "click:PauseCanvas.pauseClick", "frames:2");

		foreach (Component panel in new Component[] { Find<PauseCanvas>(), Find<RecordCanvas>() })
		{
			// PauseCanvas and RecordCanvas share these field names but not a type, so they are
			// read through dynamic. A record of 300 is a win with 2 stars, so it shows no percent
			// text and two stars.
			dynamic hud = panel;
			Assert.Equal(text, hud.recordValue.text);
			Assert.Equal(stars, new[] { hud.star1.enabled, hud.star2.enabled, hud.star3.enabled }.Count(on => on));
		}
	}

	// ---- Retry, next, menu

	[Theory]
	[InlineData("replayClick", false, "LA1")]
	[InlineData("replayClick", true, "LA1")]     // the 1-in-4 draw came up: the ads screen first
	[InlineData("nextClick", false, "LA2")]
	[InlineData("menuClick", false, "MenuNewUI")]
	public void AfterADeathTheGameMenuRetriesGoesOnOrLeaves(string click, bool ad, string scene)
	{
		// Opening level 2 lets nextClick load LA2. Initializing the ads makes an ad ready in case
		// the draw asks for one.
		Savings.unlockLevel(1, 2);
		Advertisement.Initialize("test");
		Run("LA1", dieAndWaitForMenu, "click:GameMenuCanvas." + click);
		// This flag is set after the click, so it replaces whatever the click drew. The 60 frames
		// that follow play the transition, which reads the flag.
		Scorekeeping.showAds = ad;
		Host.Frames(60);

		Assert.Equal(new[] { "[scene] LA1", "[scene] " + scene }, Loads);
		// An ad counts only if it shows before the new scene's load.
		int shown = Host.Lines.IndexOf("[ads] show");
		Assert.Equal(ad, shown >= 0 && shown < Host.Lines.LastIndexOf("[scene] " + scene));
		Assert.Empty(Host.Exceptions);
	}

	// Out of 400 replays: none with ads removed, early levels below 100, low scores, something new;
	// else about 1 in 4.
	[Theory]
	[InlineData("LB2", 100, true, false, 0, 0)]
	[InlineData("LA3", 99, false, false, 0, 0)]
	[InlineData("LA5", 49, false, false, 0, 0)]
	[InlineData("LB5", 39, false, false, 0, 0)]
	[InlineData("LA5", 100, false, true, 0, 0)]
	[InlineData("LA3", 100, false, false, 70, 130)]
	[InlineData("LB5", 40, false, false, 70, 130)]
	public void AdsComeOnlyAfterAGoodRunWithNothingNewAndThenOneInFour(string scene, int score, bool removedAds, bool unlocked, int min, int max)
	{
		// Each case calls the game menu's check 400 times straight, with no clicks. Random is
		// seeded with 7, so every run gets the same draws. One in four of 400 is 100, so the
		// allowed range is 70 to 130. Every other case must give 0.
		if (removedAds) PurchaseManager.UserPurchasedItem(PurchaseManager.SKU_REMOVEADS);
		Run(scene, "frames:2");
		Scorekeeping.score = score;
		Scorekeeping.newLevelUnlocked = unlocked;
		Random.InitState(7);

		int ads = Enumerable.Range(0, 400).Count(i => Find<GameMenuCanvas>().adsShouldBeShown());
		Assert.InRange(ads, min, max);
	}

	// ---- Ads screen

	[Fact]
	public void TheAdsScreenShowsAPromoOffersTheBuyAndSkipsToTheChosenAction()
	{
		// The argument after showAd names the action to take once the screen is left; here that
		// action is the menu.
		Run("LA1", "frames:2", "click:AdsCanvas.showAd:menu");
		AssertPrinted("[screen] reklametekst: Support the twins and play without ads.");
		AssertPrinted("[screen] buyButtonText: Buy");

		// The store never completes the purchase, so the screen stays up and no scene loads until
		// hideAd.
		Program.Step("click:AdsCanvas.buyAwayAdsFromAd");
		AssertPrinted("[store] purchase twinz_remove_ads");
		Host.Frames(10);
		Assert.Equal(new[] { "[scene] LA1" }, Loads);
		Assert.True(Find<AdsCanvas>().canvas.enabled);

		Program.Step("click:AdsCanvas.hideAd");
		Host.Frames(2);
		Assert.Equal(new[] { "[scene] LA1", "[scene] MenuNewUI" }, Loads);
		Assert.Empty(Host.Exceptions);
	}

	// An ad while one is ready, but a promo every time the session's ads and promos add up to 2 (and at
	// random 1 in 8 after 3 ads); the promos take turns: "tired of ads" texts, the goats, "stuck?" tips.
	[Theory]
	[InlineData(true, 0, 0, "ad")]
	[InlineData(true, 1, 1, "Ads3")]
	[InlineData(false, 0, 0, "Ads2")]
	[InlineData(false, 0, 3, "goats")]
	[InlineData(false, 0, 4, "stuck")]
	public void TheAdsScreenShowsAnAdOrOneOfThreePromos(bool ready, int ads, int promos, string shown)
	{
		if (ready) Advertisement.Initialize("test");
		AdCounts(ads, promos);
		// With an ad ready and both counts at 0, the ad plays and LA2 loads straight away. The
		// early return skips the promo checks, which don't apply to an ad.
		Run("LA1", "frames:2", "click:AdsCanvas.showAd:next");
		Assert.Equal(shown == "ad", Printed("[ads] show") && Printed("[scene] LA2"));
		if (shown == "ad") return;
		AdsCanvas screen = Find<AdsCanvas>();
		Assert.Equal(shown == "goats", screen.bukkene.activeSelf && screen.bukkelogo_en.enabled && !screen.bukkelogo_no.enabled);
		Assert.Equal(shown == "stuck", screen.stucktext.enabled && screen.stucktext.text == "Stuck?" && screen.reklametekst.text.StartsWith("Tip: "));
		if (shown.StartsWith("Ads")) Assert.Equal(LocalizationManager.GetString(shown), screen.reklametekst.text);
		// Every promo except the goats shows the rubbel object. Only the "tired of ads" texts show
		// the buy button.
		Assert.Equal(shown != "ad" && shown != "goats", screen.rubbel.activeSelf);
		Assert.Equal(shown.StartsWith("Ads"), screen.buyButton.activeSelf);
	}

	// ---- Tutorial

	[Fact]
	public void TheTutorialInstructsRightThenLeftAndEndsInTheMenu()
	{
		// The first instruction is on screen 2.2 seconds into the scene. The taps and waits that
		// follow are timed so that each jump clears what the twins run into.
		Run("LA0", "seconds:2.2");
		AssertPrinted("[screen] tutorialText: Tap the right side to jump with the front ninja");
		Program.Step("seconds:2.5");
		Program.Step("tap:right");
		Program.Step("seconds:0.75");
		Program.Step("tap:left");
		Program.Step("seconds:1.25");
		Assert.Equal("Tap the left side to jump with the rear ninja", TutorialText);
		Steps("tap:left", "seconds:0.25", "tap:right", "seconds:0.75", "tap:left", "seconds:1.85");
		Assert.Equal("You got it!", TutorialText);
		// The gong has not sounded when "You got it!" shows. One second later it has, and the menu
		// scene has loaded.
		Assert.False(Printed("[audio] gong"));

		Host.Seconds(1);
		AssertPrinted("[audio] gong");
		Assert.Equal(new[] { "[scene] LA0", "[scene] MenuNewUI" }, Loads);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// tutorialCount picks the hint. Count 4 gives the same hint as count 0, so the hints go round
	/// in a cycle of four.
	/// </summary>
	[Theory]
	[InlineData(0, "Don't let the twins crash!")]
	[InlineData(1, "Try again!")]
	[InlineData(2, "You can do it!")]
	[InlineData(3, "Tap to jump!")]
	[InlineData(4, "Don't let the twins crash!")]
	public void EachTryOfTheTutorialGivesTheNextHint(int tries, string hint)
	{
		Scorekeeping.tutorialCount = tries;
		Run("LA0", "frames:2");
		Assert.Equal(hint, TutorialText);
	}

	/// <summary>
	/// A tap on the wrong side is held back and plays no Jump sound. Only a tap on the instructed
	/// side jumps, after which the text clears.
	/// </summary>
	[Fact]
	public void AnInstructionHoldsTheOtherTwinsTapsUntilItsOwnSideIsTapped()
	{
		Run("LA0", "seconds:2.2", "tap:left");
		Assert.Equal(0, Count("[audio] Jump"));
		Program.Step("tap:right");
		Assert.Equal(1, Count("[audio] Jump"));

		Program.Step("seconds:2.1");
		Assert.Equal("Tap the left side to jump with the rear ninja", TutorialText);
		Program.Step("tap:right");
		Assert.Equal(1, Count("[audio] Jump"));
		Program.Step("tap:left");
		Assert.Equal(2, Count("[audio] Jump"));
		Assert.Equal("", TutorialText);
	}

	[Fact]
	public void ACrashInTheTutorialRestartsItThreeSecondsLaterWithTheNextHint()
	{
		Run("LA0", "frames:1");
		// Both loops are capped at 600 frames. The first runs until the crash and the second until
		// the reload, and the gap between them is checked to one decimal place.
		for (int i = 0; i < 600 && !Scorekeeping.gameover; i++) Host.Frame();
		float crashed = Time.time;
		for (int i = 0; i < 600 && Loads.Length == 1; i++) Host.Frame();

		Assert.Equal(3f, Time.time - crashed, 1);
		Assert.Equal(new[] { "[scene] LA0", "[scene] LA0" }, Loads);
		// One frame after the reload, the new tutorial has set its text. The hint has moved on
		// from the first one.
		Host.Frame();
		Assert.Equal("Try again!", TutorialText);
	}
}
