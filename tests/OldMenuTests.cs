/*
 * Tests for the older menus in two scenes: the main menu, world select and level select in
 * GUI_MainMenu, and the drag-driven world pager in GUI_MainMenuAnimated. Each test drives clicks
 * and timed steps, then checks which roots are active, which curtains have slid fully in, label
 * text, `PlayerPrefs` values and printed music, store and scene lines. `NewRun` resets the process
 * and the static `menuSeenBefore` flag, which the animated-menu tests set to true. Curtains are
 * reached through the scene's single `UICurtainController` and count as shown only once their
 * slide-in tween has fully finished.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The older NGUI menus of "GUI_MainMenu" and "GUI_MainMenuAnimated".</summary>
public class OldMenuTests : GameTest, IDisposable
{
	// The menus keep some state in statics for the whole run of the game; each test starts a fresh run.
	static void NewRun(bool menuSeenBefore)
	{
		NewProcess();
		// `menuSeenBefore` is set by reflection after `NewProcess`, so the next scene load sees
		// the chosen value.
		SetStatic(typeof(UIManager), "menuSeenBefore", menuSeenBefore);
	}

	static T Find<T>(Func<T, bool> match) where T : UnityEngine.Object
	{
		// `First` throws if nothing matches, so a missing world or sword fails at once.
		return UnityEngine.Object.FindObjectsOfType<T>().First(match);
	}

	static bool Shown(GameObject curtain)
	{
		// A curtain still sliding in or out, with a tween factor below 1, counts as not shown.
		return curtain.activeInHierarchy && curtain.GetComponent<TweenPosition>().tweenFactor == 1f;
	}

	static GameObject Curtain(Func<UICurtainController, GameObject> which)
	{
		// The selector picks one curtain object from the scene's single `UICurtainController`.
		return which(UnityEngine.Object.FindObjectOfType<UICurtainController>());
	}

	[Fact]
	public void MainMenuToWorldToLevelLoadsTheLevel_AndTheAchievementsCurtainShowsAndHides()
	{
		Run("GUI_MainMenu", "frames:2", "click:UIMainMenuController.StartButtonPressed", "seconds:0.5");
		AssertPrinted("[screen] worldNameLabel: World 1");
		// Pressing start hides the main menu root and shows world select, titled "World 1".
		Assert.False(UIManager.GetMainMenuRoot().activeSelf);

		Steps("click:WorldItemStatic.OnTapped", "seconds:0.5");
		Assert.False(UIManager.GetWorldSelectRoot().activeSelf);
		Assert.Equal("World 1", UnityEngine.Object.FindObjectOfType<UILevelSelectWorldController>().titleLabel.text);
		// World 1 shows eight level swords.
		Assert.Equal(8, UnityEngine.Object.FindObjectsOfType<LevelSword>().Length);

		Steps("click:LevelSword.OnSubFlagTapped", "seconds:0.3");
		GameObject achievements = Curtain(c => c.achievements);
		// The 0.3 seconds lets the achievements curtain finish sliding in.
		Assert.True(Shown(achievements));
		// The curtain's first line must equal the first achievement text of world 1, level 1.
		Assert.Equal(WorldsManager.Instance.GetLevelInWorld(1, 1).levelAchievements.GetAchievementTexts()[0], achievements.GetComponent<AchievementsCurtain>().firstText.text);
		Steps("click:UICurtainController.HideLevelAchievements", "seconds:0.3");
		Assert.False(Shown(achievements));

		Steps("click:LevelSword.OnFlagTapped", "seconds:1");
		// Tapping the flag of level 1 loads LA1 within one second.
		AssertPrinted("[scene] LA1");
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LockedLevelsAndWorldsShowTheLockedCurtain_UnlockedOnesOpen()
	{
		Run("GUI_MainMenu", "frames:2", "click:UIMainMenuController.StartButtonPressed", "seconds:0.5");
		// World 2 is locked in a fresh run, so tapping it opens the locked curtain.
		Find<WorldItemStatic>(w => w.name == "world2").OnTapped();
		Host.Seconds(0.3f);
		GameObject locked = Curtain(c => c.locked);
		Assert.True(Shown(locked));
		Assert.Equal("World 2 is locked. Finish every level in World 1 to open it, or unlock it in the shop.", locked.GetComponent<LockedCurtain>().contentLabel.text);
		// The world select stays active behind the curtain.
		Assert.True(UIManager.GetWorldSelectRoot().activeSelf);

		// From the locked curtain to the shop, whose buy goes to the store and is answered unpaid.
		Steps("click:UICurtainController.HideLockedAndShowShop", "seconds:0.5", "click:ShopCurtain.W2PackButtonPressed");
		Assert.False(Shown(locked));
		Assert.True(Shown(Curtain(c => c.shop)));
		AssertPrinted("[store] purchase twinz_w2_lvlpack");
		Assert.False(PurchaseManager.HasPurchasedWorldLevelPack(2));
		Steps("click:UICurtainController.HideShop");

		// Unlocking only level 1 of world 2 opens the world, but level 2 stays locked.
		Savings.unlockLevel(2, 1);
		Find<WorldItemStatic>(w => w.name == "world2").OnTapped();
		Host.Seconds(0.5f);
		Assert.Equal("World 2", UnityEngine.Object.FindObjectOfType<UILevelSelectWorldController>().titleLabel.text);
		Find<LevelSword>(s => s.level.levelNumber == 2).OnFlagTapped();
		Host.Seconds(1f);
		Assert.Equal("Level 2 in World 2 is locked. Finish level 1 to open it.", Curtain(c => c.locked).GetComponent<LockedCurtain>().contentLabel.text);
		// The locked tap must not have loaded the level's scene.
		Assert.False(Printed("[scene] LB2"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShopCurtainShowsBoughtItemsAsBought_OthersWithTheirPriceToBuy()
	{
		// Marking both keys as bought before the run makes the shop show those two items as
		// already bought.
		PlayerPrefs.SetInt("twinz_remove_ads", 1);
		PlayerPrefs.SetInt("twinz_w2_lvlpack", 1);
		Run("GUI_MainMenu", "frames:2", "click:UICurtainController.ShowShop", "seconds:0.5");
		ShopCurtain shop = Curtain(c => c.shop).GetComponent<ShopCurtain>();
		foreach (PurchaseItemButton bought in new[] { shop.removeAdsButton, shop.w2LvlPackButton })
		{
			// A bought item hides its price, shows its "Bought" label and disables its buy button.
			Assert.Equal(new[] { false, true, false }, new[] { bought.priceLabel.gameObject.activeSelf, bought.purchasedLabel.gameObject.activeSelf, bought.buyButton.isEnabled });
		}
		// World 1's pack is not bought, so it shows the reverse.
		Assert.Equal(new[] { true, false, true }, new[] { shop.w1LvlPackButton.priceLabel.gameObject.activeSelf, shop.w1LvlPackButton.purchasedLabel.gameObject.activeSelf, shop.w1LvlPackButton.buyButton.isEnabled });
		AssertPrinted("[screen] purchasedLabel: Bought");
		AssertPrinted("[screen] priceLabel: Buy");
	}

	[Fact]
	public void AdsPanelToShop_DismissIsRaisedOnceWhenTheShopCloses()
	{
		Run("GUI_MainMenu", "frames:2");
		int dismissed = 0;
		// The counting handler is removed in `finally` because `OnDismiss` is static and would
		// otherwise outlive this test.
		TiredOfAdsDismissDelegate count = () => dismissed++;
		UIAdsController.OnDismiss += count;
		try
		{
			UIAdsController.Show();
			Host.Seconds(0.3f);
			GameObject ads = UnityEngine.Object.FindObjectOfType<UIAdsController>().container.gameObject;
			Assert.True(Shown(ads));
			Steps("click:UIAdsController.HideAndShowShop", "seconds:0.5");
			Assert.False(Shown(ads));
			Assert.True(Shown(Curtain(c => c.shop)));
			// Moving from the ads panel to the shop does not yet count as a dismiss.
			Assert.Equal(0, dismissed);
			// Closing the shop twice raises the dismiss once, not twice.
			Steps("click:UICurtainController.HideShop", "click:UICurtainController.HideShop");
			Assert.Equal(1, dismissed);
		}
		finally { UIAdsController.OnDismiss -= count; }
	}

	[Fact]
	public void SettingsTogglesAreSavedAndShownOnTheNextVisit()
	{
		// Sound is toggled through clicks. Music and blood are toggled directly, each flipping its
		// toggle before the controller's handler runs.
		Run("GUI_MainMenu", "frames:2", "click:Toggle.Toggled", "click:SettingsController.SoundToggled");
		SettingsController settings = UnityEngine.Object.FindObjectOfType<SettingsController>();
		settings.musicToggle.Toggled();
		settings.MusicToggled();
		settings.bloodToggle.Toggled();
		settings.BloodToggled();
		// All three settings are saved as 0.
		Assert.Equal(new[] { 0, 0, 0 }, new[] { "pref_sound_enabled", "pref_music_enabled", "pref_blood_enabled" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.False(SoundManager.SOUNDS_ARE_ON);
		AssertPrinted("[music] stop");

		// A fresh run and a reload check that the saved values, not leftover objects, drive the
		// toggles.
		NewRun(false);
		Host.LoadScene("GUI_MainMenu");
		Host.Frames(2);
		settings = UnityEngine.Object.FindObjectOfType<SettingsController>();
		Assert.False(settings.soundToggle.IsOn() || settings.musicToggle.IsOn() || settings.bloodToggle.IsOn());
		// Clearing the lines means "[music] flute1" can only come from switching music back on.
		Host.Lines.Clear();
		settings.musicToggle.Toggled();
		settings.MusicToggled();
		Assert.Equal(1, PlayerPrefs.GetInt("pref_music_enabled"));
		AssertPrinted("[music] flute1");
	}

	[Fact]
	public void BackInTheMenuAfterALevel_TheChosenWorldsLevelsShow_AndBackGoesToTheWorlds()
	{
		// World 1's levels are opened, then the menu scene is reloaded as if coming back from a
		// level.
		Run("GUI_MainMenu", "frames:2", "click:UIMainMenuController.StartButtonPressed", "seconds:0.5", "click:WorldItemStatic.OnTapped", "seconds:0.5");
		Host.LoadScene("GUI_MainMenu");
		Host.Seconds(0.5f);
		// The reloaded menu skips the main menu and opens on the chosen world's levels.
		Assert.False(UIManager.GetMainMenuRoot().activeSelf);
		Assert.Equal("World 1", UnityEngine.Object.FindObjectOfType<UILevelSelectWorldController>().titleLabel.text);

		Steps("click:UILevelSelectWorldController.BackPressed", "seconds:0.5");
		Assert.False(UIManager.GetLevelSelectRoot().activeSelf);
		Assert.True(UIManager.GetWorldSelectRoot().activeSelf);
		// Each back press moves one screen up: from levels to worlds, then from worlds to the main
		// menu.
		Steps("click:UIWorldSelectControllerStatic.BackPressed", "seconds:0.5");
		Assert.True(UIManager.GetMainMenuRoot().activeSelf);
		Assert.False(UIManager.GetWorldSelectRoot().activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LevelSelectSwitchedOffBeforeItsWorldIsBuilt_ShowsTheWorldWhenBackOn()
	{
		Run("GUI_MainMenu", "frames:2");
		GameObject levels = UIManager.GetLevelSelectRoot();
		// Turning the level select on, off and on again within one frame must not break the world
		// it builds.
		levels.SetActive(true);
		levels.SetActive(false);
		levels.SetActive(true);
		Host.Seconds(0.5f);

		Assert.Empty(Host.Exceptions);
		Assert.Equal("World 1", UnityEngine.Object.FindObjectOfType<UILevelSelectWorldController>().titleLabel.text);
		// After 0.5 seconds the world is built in full, with all eight swords.
		Assert.Equal(8, UnityEngine.Object.FindObjectsOfType<LevelSword>().Length);
	}

	[Fact]
	public void AnimatedMenu_DraggingTheWorldOffTheEdgeMovesToTheNext_TintedAndWithItsMusic()
	{
		// The menu is marked as seen before, then the animated scene loads.
		NewRun(true);
		Run("GUI_MainMenuAnimated", "seconds:0.5");
		UIScrollView worlds = UnityEngine.Object.FindObjectOfType<UILevelSelectControllerDynamic>().worldsScrollView;
		// The menu sits lower on the screen; the worlds still move only sideways in it.
		UIManager.GetLevelSelectRoot().transform.position = new Vector3(0, -100, 0);
		// The finger moves the worlds left, the edges see world 1 leave, then it lets go.
		worlds.Drag(new Vector3(-800, 0, 0));
		// The two frames give the edges time to see world 1 leave before the finger lets go.
		Host.Frames(2);
		worlds.Drag(Vector3.zero);
		Host.Seconds(1);
		UILevelSelectControllerDynamic levels = UnityEngine.Object.FindObjectOfType<UILevelSelectControllerDynamic>();
		Assert.Equal("World 2", levels.titleLabel.text);
		// The page index counts from 0, so world 2 is page 1.
		Assert.Equal(1, levels.pageControl.currentPage);
		AssertPrinted("[music] ompa2");
		// The sky is tinted with world 2's color.
		Assert.Equal(ColorUtil.MainTintColor(2), GameObject.Find("Sky").GetComponent<SpriteRenderer>().color);
		// Only world 2's level flags remain.
		Assert.Equal(new[] { 2 }, UnityEngine.Object.FindObjectsOfType<LevelFlag>().Select(f => f.level.worldNumber).Distinct());
		// The drag moved the worlds sideways only, so their local y stays 0 even with the root
		// lowered.
		Assert.Equal(0, worlds.transform.localPosition.y);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnimatedMenu_BackShowsTheWorlds_ATappedWorldBouncesOnceAndOpensItsLevels()
	{
		NewRun(true);
		// Back on the level select returns to the worlds screen.
		Run("GUI_MainMenuAnimated", "seconds:0.5", "click:UILevelSelectControllerDynamic.BackPressed", "seconds:0.5");
		Assert.False(UIManager.GetLevelSelectRoot().activeSelf);
		Assert.True(UIManager.GetWorldSelectRoot().activeSelf);

		WorldItemView world1 = Find<WorldItemView>(w => w.name == "World 1");
		world1.OnTapped();
		Host.Seconds(0.2f);
		// 0.2 seconds in, the tapped world is scaled up past 1.03.
		Assert.True(world1.transform.localScale.x > 1.03f);
		Host.Seconds(0.5f);
		Assert.Equal(Vector3.one, world1.transform.localScale);
		// 0.7 seconds in, the scale is back to one and the tween is switched off, so the bounce
		// ran only once.
		Assert.False(world1.GetComponent<TweenScale>().enabled);
		Assert.True(UIManager.GetLevelSelectRoot().activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnimatedMenu_WithOnlyTheChosenWorld2Built_BackAndNextKeepIt()
	{
		NewRun(true);
		// World 2 is chosen before the scene loads.
		WorldsManager.Instance.selectedWorld = WorldsManager.Instance.GetWorld(2);
		// A press of previous followed by next must end back on world 2 without any exception.
		Run("GUI_MainMenuAnimated", "seconds:0.5", "click:UILevelSelectControllerDynamic.MoveToPrevWorld", "click:UILevelSelectControllerDynamic.MoveToNextWorld", "seconds:0.5");

		Assert.Empty(Host.Exceptions);
		Assert.Equal("World 2", UnityEngine.Object.FindObjectOfType<UILevelSelectControllerDynamic>().titleLabel.text);
	}
}
