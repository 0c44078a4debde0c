/*
 * Drives the menu scene through clicks of the start program and checks the results in three
 * places: printed lines (screen texts, audio, music, store, analytics, urls), PlayerPrefs, and the
 * state of the menu controller's canvases and buttons. Saved progress is set up by writing
 * PlayerPrefs keys before Run, so the scene reads them when it starts. A buy from the store is
 * only printed and then cancelled. Tests that need a finished purchase raise SmartIAPAgent's
 * completion event themselves and then read the refreshed shop, world select and levels.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu scene "MenuNewUI" and the worlds and levels behind it.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Looked up on each read, so it follows the live scene.
	/// </summary>
	static NewUIMenuController Menu { get { return Object.FindObjectOfType<NewUIMenuController>(); } }

	[Fact]
	public void SettingsAreSavedAndApplied()
	{
		// As the asserts show, each on-click here turns its setting off: all three prefs read 0
		// and the off images show. Sound goes off before the settings open, so their Open sound is
		// never printed. Music stops after flute1 has started.
		Run("MenuNewUI", "frames:1", "click:NewUIMenuController.onSoundOn", "click:NewUIMenuController.showSettings",
			"click:NewUIMenuController.onMusicOn", "click:NewUIMenuController.onBloodOn",
			"click:NewUIMenuController.updateMoreText", "click:NewUIMenuController.toURL:www.example.com");
		AssertPrinted("[music] flute1");
		AssertPrinted("[audio] MainMenu");
		AssertPrinted("[music] stop");
		Assert.False(Printed("[audio] Open"));
		AssertPrinted("[url] www.example.com");
		AssertPrinted("[screen] moreThanks: Like the twins? Support us with a purchase in the shop.");
		foreach (string key in new[] { "pref_sound_enabled", "pref_music_enabled", "pref_blood_enabled" })
			Assert.Equal(0, PlayerPrefs.GetInt(key));
		Assert.True(Menu.soundOff.gameObject.activeSelf && Menu.musicOff.gameObject.activeSelf && Menu.bloodOff.gameObject.activeSelf);
		Assert.False(Menu.soundOn.gameObject.activeSelf || Menu.musicOn.gameObject.activeSelf || Menu.bloodOn.gameObject.activeSelf);

		// Clearing the lines means the asserts below see only the switches back on. The gong shows
		// that sound plays again.
		Host.Lines.Clear();
		Steps("click:NewUIMenuController.onSoundOff", "click:NewUIMenuController.onMusicOff");
		AssertPrinted("[audio] gong");
		AssertPrinted("[music] flute1");
		Assert.Equal(1, PlayerPrefs.GetInt("pref_sound_enabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("pref_music_enabled"));
		Assert.True(Menu.soundOn.gameObject.activeSelf && !Menu.soundOff.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	// The world select button also shows the canvas (its second onClick target).
	[Theory]
	[InlineData("", 0, true)]                  // a fresh game: only world 1 level 1 is open
	[InlineData("locked14_2_1", 0, false)]     // world 1 finished
	[InlineData("twinz_w2_lvlpack", 1, false)] // world 2's pack bought
	public void WorldSelectShowsTotalsFromSavedRecords(string key, int value, bool world2Locked)
	{
		// The totals fit records read as a percent capped at 100, with the value above 100
		// counting stars. Percent is (100 + 100 + 50) / 8 levels = 31.25, shown as 31 %. Stars are
		// 3 + 1 + 0 of 8 × 3. The two achievement keys give 2 of 24.
		if (key != "") PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetInt("record14_1_1", 400);
		PlayerPrefs.SetInt("record14_1_2", 200);
		PlayerPrefs.SetInt("record14_1_3", 50);
		PlayerPrefs.SetInt("a14_0_1_1", 1);
		PlayerPrefs.SetInt("a14_2_1_2", 1);
		Run("MenuNewUI", "frames:1", "click:NewUIMenuController.showWorldSelect", "click:WorldSelectCanvas.showCanvas:true");
		AssertPrinted("[audio] WorldSelect");
		AssertPrinted("[screen] w1Percent: 31%");
		AssertPrinted("[screen] w1Stars: 4/24");
		AssertPrinted("[screen] w1Achievements: 2/24");
		// World 2's percent is printed only when world 2 is open.
		Assert.Equal(!world2Locked, Printed("[screen] w2Percent: 0%"));
		Assert.Equal(world2Locked, Menu.worldSelect.w2Locked.activeSelf);
		Assert.Equal(world2Locked, Menu.w2ButtonLockedImage.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SwordsShowTheSavedLevelsAndAnUnlockedOneStarts()
	{
		// Level 1 at 60 % shows a percent. Open level 2 at 300 shows two stars and one achievement
		// in the world tint. Levels 3 to 8 are locked, each showing its number.
		PlayerPrefs.SetInt("record14_1_1", 60);
		PlayerPrefs.SetInt("locked14_1_2", 0);
		PlayerPrefs.SetInt("record14_1_2", 300);
		PlayerPrefs.SetInt("a14_1_1_2", 1);
		Run("MenuNewUI", "frames:1", "click:NewUIMenuController.showLevelSelect:A", "frames:2");
		LevelSwordNewUI[] swords = Object.FindObjectOfType<LevelSwordsNewUI>().swords;
		Assert.True(Menu.levelSelect.canvas.enabled);
		Assert.Equal("60%", swords[0].percent.text);
		Assert.True(swords[0].percent.enabled && !swords[0].starBanner.enabled && !swords[0].locked.enabled);
		Assert.True(swords[1].star2.enabled && !swords[1].star3.enabled && !swords[1].percent.enabled);
		Assert.Equal(swords[1].worldTintColor[0], swords[1].achievement2.color);
		Assert.NotEqual(swords[1].worldTintColor[0], swords[1].achievement1.color);
		for (int i = 2; i < 8; i++)
			Assert.True(swords[i].locked.enabled && swords[i].locked.text == "Locked" && swords[i].levelNumberLocked.text == "" + (i + 1));
		Assert.Empty(Host.Exceptions);

		// The scene loads only after a delay, so 1.1 seconds pass before the scene name is
		// checked.
		Steps("click:LevelSwordNewUI.playPressed", "seconds:1.1");
		AssertPrinted("[audio] SwordSwosh");
		Assert.Equal("LA1", Host.SceneName);
	}

	// World "B" is world 2; its third sword plays level 3.
	[Fact]
	public void ALevelOfWorld2LoadsItsScene()
	{
		// The pack's key opens world 2, so its swords can start levels. The third sword, at index
		// 2, calls playPressed directly.
		PlayerPrefs.SetInt("twinz_w2_lvlpack", 1);
		Run("MenuNewUI", "frames:1", "click:NewUIMenuController.showLevelSelect:B", "frames:2");
		Object.FindObjectOfType<LevelSwordsNewUI>().swords[2].playPressed();
		Assert.Empty(Host.Exceptions);
		Host.Seconds(1.1f);
		Assert.Equal("LB3", Host.SceneName);
	}

	[Theory]
	[InlineData("selectLevel:5", "Level 5 in World 1 is locked. Finish level 4 to open it.", "twinz_w1_lvlpack", 1, "locked_w_1_level_5")]
	[InlineData("showLocked:0", "World 2 is locked. Finish every level in World 1 to open it, or unlock it in the shop.", "twinz_w2_lvlpack", 2, "locked_world_2")]
	public void LockedPromptTellsWhyAndSellsTheWorld(string open, string text, string sku, int world, string shop)
	{
		// The locked prompt's buy button asks the store for the pack of the level's world, which
		// the store cancels. The level stays locked until the test raises the completion event.
		// The prompt then closes within half a second, and analytics names the prompt as the shop.
		Run("MenuNewUI", "frames:1", "click:NewUIMenuController." + open, "click:NewUIMenuController.buyFromLockedCurtain");
		Assert.True(Menu.locked.canvas.enabled);
		AssertPrinted("[screen] lockedTitle: Locked");
		AssertPrinted("[screen] lockedText: " + text);
		AssertPrinted("[store] purchase " + sku);
		AssertPrinted("[log] SmartIAPListener - OnPurchaseCancelled Fired. sku -> " + sku);
		Assert.True(WorldsManager.Instance.GetLevelInWorld(world, 5).locked);

		SmartIAPAgent.RaisePurchaseCompleted(new SmartIAPReceipt { sku = sku });
		AssertPrinted("[analytics] purchase {sku=" + sku + ", shop=" + shop + ", price=0, currency=???}");
		Host.Seconds(0.5f);
		Assert.False(Menu.locked.canvas.enabled);
		Assert.False(WorldsManager.Instance.GetLevelInWorld(world, 5).locked);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AchievementsShowTheLevelsThreeWithEarnedOnesInTheWorldColour()
	{
		PlayerPrefs.SetInt("a14_1_1_1", 1);
		// The one saved achievement key makes the second text take the world colour, while the
		// first keeps the inactive colour.
		Run("MenuNewUI", "frames:1", "click:LevelSwordNewUI.achievementsPressed");
		AchievementsCanvas canvas = Menu.achievements;
		string[] texts = WorldsManager.Instance.GetLevelInWorld(1, 1).levelAchievements.GetAchievementTexts();
		Assert.True(canvas.canvas.enabled);
		AssertPrinted("[screen] achievementSuperTitleText: World 1 Level 1");
		Assert.Equal(texts, new[] { canvas.achievement1Text.text, canvas.achievement2Text.text, canvas.achievement3Text.text });
		Assert.Equal(canvas.worldColors[0], canvas.achievement2Text.color);
		Assert.Equal(canvas.inactiveTextColor, canvas.achievement1Text.color);

		// A locked level's achievements open the locked prompt instead.
		Steps("click:NewUIMenuController.showAchievements:2");
		Assert.Equal("Level 2 in World 1 is locked. Finish level 1 to open it.", Menu.lockedText.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShopBuysAreAnsweredUnpaidAndRestoreFindsNothing()
	{
		// All five buys reach the store and are cancelled. No pref is set, no purchase is reported
		// to analytics, and every button keeps "Buy". The first value pack stays on offer and the
		// second stays hidden.
		Run("MenuNewUI", "frames:1", "click:NewUIMenuController.showShop", "click:NewUIMenuController.buyAwayAds",
			"click:NewUIMenuController.buyWorld:1", "click:NewUIMenuController.buyWorld:2",
			"click:NewUIMenuController.buyValuePack1", "click:NewUIMenuController.buyValuePack2",
			"click:NewUIMenuController.restorePurchases");
		NewUIMenuController menu = Menu;
		Assert.True(menu.shop.canvas.enabled);
		foreach (string sku in new[] { "twinz_remove_ads", "twinz_w1_lvlpack", "twinz_w2_lvlpack", "twinz_value_pack", "twinz_value_pack_2" })
		{
			AssertPrinted("[store] purchase " + sku);
			AssertPrinted("[log] SmartIAPListener - OnPurchaseCancelled Fired. sku -> " + sku);
			Assert.Equal(0, PlayerPrefs.GetInt(sku));
		}
		AssertPrinted("[store] restore");
		Assert.True(menu.removeAds.interactable && menu.buyW1.interactable && menu.buyW2.interactable && menu.restoreBtn.interactable);
		Assert.Equal(new[] { "Buy", "Buy", "Buy", "Buy" }, new[] { menu.removeAdsT.text, menu.buyW1T.text, menu.buyW2T.text, menu.buyVP1T.text });
		Assert.True(menu.valuePack1.activeSelf && !menu.valuePack2.activeSelf);
		Assert.False(Printed("[analytics] purchase"));
		Assert.Empty(Host.Exceptions);
	}

	// What PurchaseManager unlocks for each product, as the refreshed shop and world select show it.
	[Theory]
	[InlineData("twinz_remove_ads", "Bought", "Buy", "Buy")]
	[InlineData("twinz_w1_lvlpack", "Buy", "Unlocked", "Buy")]
	[InlineData("twinz_w2_lvlpack", "Buy", "Buy", "Unlocked")]
	[InlineData("twinz_value_pack", "Bought", "Unlocked", "Unlocked")]
	[InlineData("twinz_value_pack_2", "Bought", "Buy", "Unlocked")]
	public void ACompletedPurchaseUnlocksAndIsReported(string sku, string ads, string world1, string world2)
	{
		// World select is shown before the shop, so its lock image is refreshed by the completed
		// purchase too.
		Run("MenuNewUI", "frames:1", "click:NewUIMenuController.showWorldSelect", "click:WorldSelectCanvas.showCanvas:true", "click:NewUIMenuController.showShop");
		SmartIAPAgent.RaisePurchaseCompleted(new SmartIAPReceipt { sku = sku });
		NewUIMenuController menu = Menu;
		AssertPrinted("[analytics] transaction " + sku + " 0 ???");
		AssertPrinted("[analytics] purchase {sku=" + sku + ", shop=shop, price=0, currency=???}");
		// The value pack covers ads and both worlds, and the second value pack covers ads and
		// world 2. The first value pack is offered only while both ads and world 1 remain
		// unbought.
		Assert.Equal(new[] { ads, world1, world2 }, new[] { menu.removeAdsT.text, menu.buyW1T.text, menu.buyW2T.text });
		Assert.Equal(world1 == "Buy", menu.buyW1.interactable);
		Assert.Equal(world2 == "Buy", WorldsManager.Instance.GetWorld(2).IsLocked());
		Assert.Equal(world2 == "Buy", menu.worldSelect.w2Locked.activeSelf);
		Assert.Equal(ads == "Buy" && world1 == "Buy", menu.valuePack1.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AFailedRestoreClosesTheShopAndSaysWhy()
	{
		Run("MenuNewUI", "frames:1", "click:NewUIMenuController.showShop");
		// A failed restore hides the shop and opens the result canvas. The failure text comes
		// after a blank line.
		SmartIAPAgent.RaiseCompletedTransactionsFailedToRestore("no network");
		Assert.False(Menu.shop.show);
		Assert.True(Menu.shopRe.canvas.enabled);
		Assert.Equal("Restore failed", Menu.shopReTitle.text);
		Assert.Equal("Please try again later. \n\nno network", Menu.shopReInfo.text);
	}

	[Theory]
	[InlineData("android", "market://details?id=APP_PACKAGE_PLACEHOLDER")]
	[InlineData("iphone", "https://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?id=APP_ID_PLACEHOLDER&type=Purple+Software")]
	public void RateDialogOpensTheStorePageThenLeaves(string platform, string url)
	{
		// The --platform argument, given before the scene, picks which store page startMarket
		// opens.
		Run("--platform", platform, "MenuNewUI", "frames:1", "click:RateDialogManager.startMarket", "seconds:0.5", "click:RateDialogManager.exit");
		AssertPrinted("[url] " + url);
		RateDialogManager dialog = Object.FindObjectOfType<RateDialogManager>();
		Assert.Equal("DialogOut", dialog.GetComponent<Animator>().CurrentState);
		Host.Seconds(0.5f);
		// exit plays DialogOut. Between 0.5 and 0.6 seconds later the dialog is destroyed, and
		// Unity's == null then reports it as gone.
		Assert.True(dialog != null);
		Host.Seconds(0.1f);
		Assert.True(dialog == null);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData(1, 0, "LA1")] // after the tutorial
	[InlineData(1, 7, "LA8")]
	[InlineData(1, 8, "LB1")] // across the world boundary
	[InlineData(2, 8, null)]  // the end
	public void NextLevel(int world, int level, string scene)
	{
		// Level 0 of world 1 is the tutorial. Level 8 of world 1 leads into world 2, and after
		// level 8 of world 2 GetNextLevel returns null.
		Level next = WorldsManager.Instance.GetNextLevel(WorldsManager.Instance.GetLevelInWorld(world, level));
		Assert.Equal(scene, next == null ? null : next.levelScene);
	}
}
