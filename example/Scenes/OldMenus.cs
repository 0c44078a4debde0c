// The older NGUI menus: "GUI_MainMenu" (UIManager's three roots: the main menu with its intro and
// settings toggles, the static world select, the level select of the chosen world with swords) and
// "GUI_MainMenuAnimated" (the same main menu, the dynamic world select, the dynamic level select with
// flags, page dots and the animated background); and the prefabs the NGUI scripts load from Resources:
// the curtains (shop, locked, achievements, about, settings), the transition fades and the ads panel.
// Every NGUI part gets show/hide tweens (hidden = alpha 0, scale 0, 1000 below), as the screens' art would.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterOldMenus()
	{
		Host.Build(() =>
		{
			UICurtainController curtains = Add<UICurtainController>("UICurtainController");
			curtains.shop = Curtain<ShopCurtain>("Shop", curtains);
			ShopCurtain shop = curtains.shop.GetComponent<ShopCurtain>();
			shop.removeAdsButton = ShopItem("removeAdsButton", shop);
			shop.w1LvlPackButton = ShopItem("w1LvlPackButton", shop);
			shop.w2LvlPackButton = ShopItem("w2LvlPackButton", shop);
			curtains.achievements = Curtain<AchievementsCurtain>("Achievements", curtains);
			curtains.about = Curtain<GUIElement>("About", curtains);
			curtains.locked = Curtain<LockedCurtain>("Locked", curtains);
			curtains.settings = Curtain<GUIElement>("Settings", curtains);
			Host.RegisterResource("UICurtainControllerPrefab", NguiPrefab(curtains));
			Host.RegisterResource("UITransitionControllerPrefab", NguiPrefab(Add<UITransitionController>("UITransitionController")));
			Host.RegisterResource("UIAdsControllerPrefab", NguiPrefab(Add<UIAdsController>("UIAdsController")));
		});

		Host.RegisterScene("GUI_MainMenu", () => OldMenu(root =>
		{
			UIWorldSelectControllerStatic worlds = Add<UIWorldSelectControllerStatic>("WorldSelect", root);
			worlds.shopButton = Add<GameMenuButton>("shopButton", worlds.gameObject);
			worlds.shopButton.gameObject.AddComponent<UIButton>();
			Ngui(worlds.gameObject);
			worlds.leftPos.transform.localPosition = new Vector3(-300, 0, 0);
			worlds.rightPos.transform.localPosition = new Vector3(300, 0, 0);
			worlds.centerUpPos.transform.localPosition = new Vector3(0, 400, 0);
			worlds.centerDownPos.transform.localPosition = new Vector3(0, -150, 0);
			return worlds.gameObject;
		}, root =>
		{
			UILevelSelectWorldController levels = Add<UILevelSelectWorldController>("LevelSelect", root);
			levels.worldsScrollView = Add<UIScrollView>("Worlds", levels.gameObject);
			levels.worldsTable = Add<UITable>("Table", levels.worldsScrollView.gameObject).gameObject;
			levels.worldViewPrefab = WorldViewPrefab<LevelSword>();
			return levels.gameObject;
		}));

		Host.RegisterScene("GUI_MainMenuAnimated", () =>
		{
			AnimatedBackground background = Add<AnimatedBackground>("AnimatedBackground");
			Add<SpriteRenderer>("Sky", background.gameObject);
			Add<SpriteRenderer>("Hills", background.gameObject);
			OldMenu(root =>
			{
				UIWorldSelectController worlds = Add<UIWorldSelectController>("WorldSelect", root);
				worlds.worldsScrollView = Add<UIScrollView>("Worlds", worlds.gameObject);
				worlds.worldsTable = Add<UIGrid>("Grid", worlds.worldsScrollView.gameObject).gameObject;
				worlds.worldViewPrefab = NguiPrefab(Add<WorldItemView>("WorldItem"));
				return worlds.gameObject;
			}, root =>
			{
				UILevelSelectControllerDynamic levels = Add<UILevelSelectControllerDynamic>("LevelSelect", root);
				levels.worldsScrollView = Add<UIScrollView>("Worlds", levels.gameObject);
				levels.worldsTable = Add<UITable>("Table", levels.worldsScrollView.gameObject).gameObject;
				levels.worldViewPrefab = WorldViewPrefab<LevelFlag>();
				levels.pageControl = Add<PageControl>("PageControl", levels.gameObject);
				levels.pageControl.dotsGrid = Add<UIGrid>("Dots", levels.pageControl.gameObject).gameObject;
				PageDot dot = Add<PageDot>("Dot");
				dot.gameObject.AddComponent<UISprite>();
				levels.pageControl.dotPrefab = NguiPrefab(dot);
				// The screen's edges: the current world leaving one in a drag arms the move to its neighbour.
				Add<NextWorldCollider>("NextWorldEdge", levels.gameObject).gameObject.AddComponent<Collider>().transform.localPosition = new Vector3(600, -200, 0);
				Add<PrevWorldCollider>("PrevWorldEdge", levels.gameObject).gameObject.AddComponent<Collider>().transform.localPosition = new Vector3(-600, -200, 0);
				return levels.gameObject;
			});
		});
	}

	/// <summary>UIManager over one panel: the main menu (intro, settings with their toggles) and the given world and level select roots; and the curtains.</summary>
	static void OldMenu(Func<GameObject, GameObject> worldSelect, Func<GameObject, GameObject> levelSelect)
	{
		UIManager ui = Add<UIManager>("UI Root");
		ui.gameObject.AddComponent<GUIPanel>();
		Tweened<TweenAlpha>(ui.gameObject).from = 0f;
		ui.mainMenuRoot = Add<UIMainMenuController>("MainMenu", ui.gameObject).gameObject;
		ui.mainMenuRoot.AddComponent<IntroController>();
		SettingsController settings = Add<SettingsController>("Settings", ui.mainMenuRoot);
		settings.soundToggle = OldToggle("Sound", settings);
		settings.musicToggle = OldToggle("Music", settings);
		settings.bloodToggle = OldToggle("Blood", settings);
		ui.worldSelectRoot = worldSelect(ui.gameObject);
		ui.levelSelectRoot = levelSelect(ui.gameObject);
		Ngui(ui.gameObject);
		// The curtains the menu's shop, about and settings buttons show.
		UnityEngine.Object.Instantiate(Resources.Load("UICurtainControllerPrefab"));
	}

	/// <summary>A settings toggle whose switch slides and greys out (tweens played forward) when off.</summary>
	static Toggle OldToggle(string name, Component parent)
	{
		Toggle toggle = Add<Toggle>(name, parent.gameObject);
		GameObject knob = Add<UISprite>("Switch", toggle.gameObject).gameObject;
		Tweened<TweenColor>(knob).to = Color.gray;
		TweenPosition slide = Tweened<TweenPosition>(knob);
		slide.from = new Vector3(20, 0, 0);
		slide.to = new Vector3(-20, 0, 0);
		return toggle;
	}

	/// <summary>A world view prefab whose level items carry T (LevelSword or LevelFlag), one grid cell each.</summary>
	static GameObject WorldViewPrefab<T>() where T : Component
	{
		WorldViewDynamic view = Add<WorldViewDynamic>("WorldView");
		view.gameObject.AddComponent<UIWidget>().height = 400;
		view.gameObject.AddComponent<Collider>().size = new Vector3(150 * 8 + 100, 400, 1);
		view.listGridRoot = Add<UIGrid>("Levels", view.gameObject).gameObject;
		view.listGridRoot.GetComponent<UIGrid>().cellWidth = 150;
		GameObject item = new GameObject("LevelItem");
		Add<T>("Level", item);
		view.levelItemPrefab = NguiPrefab(item.transform);
		return NguiPrefab(view);
	}

	/// <summary>A curtain of the curtain controller, switched off until shown.</summary>
	static GameObject Curtain<T>(string name, Component controller) where T : GUIElement
	{
		GameObject curtain = Add<T>(name, controller.gameObject).gameObject;
		curtain.SetActive(false);
		return curtain;
	}

	/// <summary>A shop item with its button, its price label ("Buy" until the store tells a price) and the purchased label in its place once bought.</summary>
	static PurchaseItemButton ShopItem(string name, Component shop)
	{
		PurchaseItemButton item = Add<PurchaseItemButton>(name, shop.gameObject);
		item.priceLabel = Add<UILabel>("priceLabel", item.gameObject);
		item.priceLabel.text = LocalizationManager.GetString("Buy1");
		item.purchasedLabel = Add<UILabel>("purchasedLabel", item.gameObject);
		item.purchasedLabel.text = LocalizationManager.GetString("Bought");
		return item;
	}

	/// <summary>The object of c, its NGUI parts filled and tweened, taken out of the scene as a prefab.</summary>
	static GameObject NguiPrefab(Component c)
	{
		Ngui(c.gameObject);
		return Host.MakePrefab(c.gameObject);
	}

	/// <summary>Fills the unset references of go's components (FillReferences) and of every object under it, and gives each object without tweens the show/hide ones.</summary>
	static void Ngui(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>()) FillReferences(c);
		if (go.GetComponent<UITweener>() == null)
		{
			Tweened<TweenAlpha>(go).from = 0f;
			Tweened<TweenScale>(go).from = Vector3.zero;
			Tweened<TweenPosition>(go).from = new Vector3(0, -1000, 0);
		}
		for (int i = 0; i < go.transform.childCount; i++) Ngui(go.transform.GetChild(i).gameObject);
	}

	/// <summary>A tween of type T on go, stopped until played, over a quarter second.</summary>
	static T Tweened<T>(GameObject go) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.duration = 0.25f;
		tween.enabled = false;
		return tween;
	}
}
