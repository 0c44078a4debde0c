// The older in-level scenes: "OldHUD" (level 1 of world 1 under the NGUI HUD that Scorekeeping finds:
// UIController with its score board, pause button, record and banners, game menu, resume countdown and
// info text) and "Endless" (the same HUD over an endless run: the level's fixed course is switched off
// and EndlessController deals out its pieces ahead of the twins; hills repeat behind the camera).
//
// Endless pieces (800 wide, on y 95): "start0".."start2" under the twins (-5700..-3300, no hazards) and
// "piece0".."piece4" parked behind the start (-8000, -9000, ...), free at once, so the controller deals
// all but two ahead at the first step; "start0" joins the free ones once the rear twin is 500 past it.
// A piece's toggles (shown more often as repositions rise): toggle1 low box, toggle2 box, toggle3 mine,
// toggle4 tall box, tnt; and a ghost. Retry in either scene reloads the level's own scene ("LA1", with
// the newer HUD).
using UnityEngine;

public static partial class Scenes
{
	const float EndlessPieceWidth = 800f;

	static partial void RegisterOldGame()
	{
		Host.RegisterScene("OldHUD", () => { LayLevel(1, 1); AddOldHud(); });
		Host.RegisterScene("Endless", () =>
		{
			// Pieces come first so their lines are built before the twins look for the ground below them.
			EndlessController controller = Add<EndlessController>("EndlessController");
			for (int i = 0; i < 3; i++) controller.lastComponent = Piece("start" + i, -5700 + EndlessPieceWidth * i, false);
			for (int i = 0; i < 5; i++) Piece("piece" + i, -8000 - 1000 * i, true);
			LayLevel(1, 1);
			foreach (EdgeComponent edge in Object.FindObjectsOfType<EdgeComponent>())
				if (edge.GetComponentInParent<EndlessComponent>() == null) edge.gameObject.SetActive(false);
			Object.FindObjectOfType<Scorekeeping>().endless = true;
			Object.FindObjectOfType<NinjaLevel>().endX = 1e6f;
			FunCam cam = Object.FindObjectOfType<FunCam>();
			cam.clampRight = false;
			NinjaTwin[] twins = Object.FindObjectsOfType<NinjaTwin>();
			controller.lastNinja = twins[0].transform.position.x < twins[1].transform.position.x ? twins[0] : twins[1];
			for (int i = 0; i < 3; i++)
			{
				RepeaterComponent hill = Add<RepeaterComponent>("hill" + i);
				hill.gameObject.AddComponent<SpriteRenderer>();
				hill.transform.position = new Vector3(-6000 + 1500 * i, 0, 500);
				hill.repeatSettings = RepeaterComponent.RepeatSettings.ifXNLessThanCam;
				hill.ifXLessThanCam = 1500;
				hill.ifXLessThanCamThenAdd = 4500;
				hill.cam = cam.transform;
			}
			AddOldHud();
		});
	}

	/// <summary>The NGUI in-level HUD: UIController and its parts, each with show/hide tweens (Ngui, OldMenus.cs).</summary>
	static UIController AddOldHud()
	{
		UIController ui = Add<UIController>("UIController");
		FillReferences(ui);
		// GUIElement parts of GUIElements: FillReferences would hand them the element itself.
		ScoreBoard board = ui.scoreBoard;
		board.starsPanel = Add<GUIElement>("starsPanel", board.gameObject);
		board.firstStar = Add<GUIElement>("firstStar", board.starsPanel.gameObject);
		board.secondStar = Add<GUIElement>("secondStar", board.starsPanel.gameObject);
		board.thirdStar = Add<GUIElement>("thirdStar", board.starsPanel.gameObject);
		GameMenu menu = ui.gameMenu;
		menu.background = Add<GUIElement>("background", menu.gameObject);
		menu.currentMainButton = menu.resumeButton = Add<GameMenuButton>("resumeButton", menu.gameObject);
		ui.bannerBoard.record = ui.currentRecord;
		ui.bannerBoard.newRecord = Banner("newRecord", "NewRecord", ui.bannerBoard);
		ui.bannerBoard.newAchievement = Banner("newAchievement", "NewAchievement", ui.bannerBoard);
		Ngui(ui.gameObject);
		foreach (GameMenuButton button in ui.GetComponentsInChildren<GameMenuButton>()) button.gameObject.AddComponent<UIButton>();
		return ui;
	}

	static GUIElement Banner(string name, string key, BannerBoard board)
	{
		BannerElement banner = Add<BannerElement>(name, board.gameObject);
		banner.gameObject.AddComponent<UILabel>().text = LocalizationManager.GetString(key);
		return banner;
	}

	/// <summary>An endless piece: ground at (x, 95) and, with hazards, its toggled boxes, mine, tnt and ghost.</summary>
	static EndlessComponent Piece(string name, float x, bool hazards)
	{
		EndlessComponent piece = Add<EndlessComponent>(name);
		piece.transform.position = new Vector3(x, 95, 0);
		piece.width = EndlessPieceWidth;
		Under(piece, Platform("homelandground", 0, EndlessPieceWidth, 0));
		if (!hazards) return piece;
		piece.toggle1 = Under(piece, Box(250, 40));
		piece.toggle2 = Under(piece, Box(500, 80));
		piece.toggle3 = Under(piece, Zone("mine", 650, 15, 40, 30));
		piece.toggle4 = Under(piece, Box(120, 120));
		piece.tnt = Under(piece, Zone("tnt", 370, 20, 40, 40));
		piece.ghost = Under(piece, Zone("ghost", 420, 200));
		return piece;
	}

	/// <summary>A box at local x: its side stops the twins, its top (80 wide) carries them.</summary>
	static Component Box(float x, float height)
	{
		Transform box = new GameObject("box").transform;
		box.position = new Vector3(x, 0, 0);
		Under(box, Edge<ObstacleComponent>("TheKloss", 0, 0, new Vector2(0, 0), new Vector2(0, height)));
		Under(box, Platform("TheKloss", 0, 80, height));
		return box;
	}

	/// <summary>Puts part under parent, its position now local to it.</summary>
	static Transform Under(Component parent, Component part)
	{
		part.transform.parent = parent.transform;
		return part.transform;
	}
}
