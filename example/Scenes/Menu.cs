// The menu scene "MenuNewUI" (boot chain, tutorial's end, every "menu" action): NewUIMenuController with
// its canvases — main menu, settings, about/more, world select, level select with eight swords, locked
// prompt, achievements, shop and its response, the circle that covers the screen and then loads the
// level (LevelSelectCoverupSMB) — and the rate dialog. Canvas helpers are in LevelHud.cs.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void RegisterMenu()
	{
		Host.RegisterScene("MenuNewUI", () =>
		{
			GameObject cam = Add<Camera>("Main Camera").gameObject;
			// A copy beside the boot scene's, so the menu runs alone too; the second one removes itself.
			Add<SmartIAPListener>("SmartIAPListener");
			NewUIMenuController menu = Add<NewUIMenuController>("MenuController");
			menu.mainMenu = Hud<CanvasController>("MainMenuCanvas", true);
			Labels(menu.mainMenu, "Play", "Shop", "Settings", "More");
			menu.settings = Add<Canvas>("SettingsCanvas");
			Labels(menu.settings, "Sound", "Music", "Blood", "Back");
			menu.about = Hud<AboutCanvas>("AboutCanvas", false);

			// World 2's figures sit on its panel, hidden while the locked panel shows.
			WorldSelectCanvas worlds = menu.worldSelect = Add<WorldSelectCanvas>("WorldSelectCanvas");
			worlds.mainCam = cam;
			worlds.w2 = new GameObject("w2");
			worlds.w2.transform.parent = worlds.transform;
			worlds.w2Percent = Add<Text>("w2Percent", worlds.w2);
			worlds.w2Stars = Add<Text>("w2Stars", worlds.w2);
			worlds.w2Achievements = Add<Text>("w2Achievements", worlds.w2);
			FillReferences(worlds);

			menu.levelSelect = Hud<CanvasController>("LevelSelectCanvas", false);
			LevelSwordsNewUI swords = Add<LevelSwordsNewUI>("LevelSwords", menu.levelSelect.gameObject);
			swords.swords = new LevelSwordNewUI[8];
			for (int i = 0; i < swords.swords.Length; i++)
			{
				LevelSwordNewUI sword = swords.swords[i] = Add<LevelSwordNewUI>("Sword" + (i + 1), swords.gameObject);
				sword.startButton = Add<Image>("startButton", sword.gameObject).gameObject.AddComponent<Button>();
				sword.lockedTintColor = Color.gray;
				FillReferences(sword);
				// Each number is drawn on its own sword state.
				sword.levelNumber.transform.parent = sword.swordUnlocked.transform;
				sword.levelNumberLocked.transform.parent = sword.swordLocked.transform;
			}

			menu.locked = Hud<CanvasController>("LockedCanvas", false);
			menu.achievements = Hud<AchievementsCanvas>("AchievementsCanvas", false);
			menu.achievements.inactiveTextColor = Color.gray;
			menu.shop = Hud<ShopCanvas>("ShopCanvas", false);
			menu.shopRe = Hud<CanvasController>("ShopResponseCanvas", false);
			// Closed with a transition by the store listener: shown for the length of their hide tweens.
			menu.locked.canvasDisableOnHideTime = menu.shop.canvasDisableOnHideTime = 0.5f;

			// Choosing a level shows the circle; when its zoom ends the level loads.
			menu.sirkel = Hud<CanvasController>("CircleCanvas", false, true);
			Animator circle = menu.sirkel.GetComponent<Animator>();
			circle.AddState("Hidden", 0f);
			circle.AddState("ZoomToLevel", 1f, new LevelSelectCoverupSMB());
			circle.AddState("Covered", 0f);
			circle.AddTransition("Hidden", "ZoomToLevel", "show", true);
			circle.AddTransition("ZoomToLevel", "Covered");
			FillReferences(menu);

			Animator rate = Add<RateDialogManager>("RateDialog").gameObject.AddComponent<Animator>();
			rate.AddState("DialogIn", 0.5f);
			rate.AddState("DialogOut", 0.5f);
			rate.AddTransition(Animator.AnyState, "DialogOut", "DialogOut", true);
		});
	}

	/// <summary>Fixed labels on a canvas, each localised by its LocalizeIt from its key.</summary>
	static void Labels(Component canvas, params string[] keys)
	{
		foreach (string key in keys) Add<Text>(key + "Label", canvas.gameObject).gameObject.AddComponent<LocalizeIt>().key = key;
	}
}
