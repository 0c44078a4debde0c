// The level scenes' HUD (uGUI canvases over the course), added by the level builder (Levels.cs) at the
// end of each level scene: score, pause, record, countdown, intro, world colour, game menu, ads and
// achievements; in the tutorial only its hint canvas and the whiteout that ends it.
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static readonly Color[] hudWorldColors = { new Color(0.96f, 0.62f, 0.1f), new Color(0.3f, 0.7f, 0.95f) };

	static partial void AddHud(bool tutorial)
	{
		if (tutorial)
		{
			Animator fade = Hud<TutorialCanvas>("TutorialCanvas", false).fadeanim;
			fade.AddState("Clear", 0f);
			fade.AddState("Whiteout", 1f, new TutorialWhiteoutSMB());
			fade.AddState("White", 0f);
			fade.AddTransition("Clear", "Whiteout", "fadeout", true);
			fade.AddTransition("Whiteout", "White");
			return;
		}
		Hud<ScoreCanvas>("ScoreCanvas", true);
		Hud<PauseCanvas>("PauseCanvas", true, true);
		Hud<RecordCanvas>("RecordCanvas", true);
		Hud<CountdownCanvas>("CountdownCanvas", true);
		Hud<IntroCanvas>("IntroCanvas", true, true);
		Hud<WorldColor>("WorldColor", false).gameObject.AddComponent<UnityEngine.UI.Image>();
		Hud<AchievementsCanvas>("AchievementsCanvas", false);
		Hud<AdsCanvas>("AdsCanvas", false);

		// The game menu's buttons: in while showMenu; out to the countdown (resume, or a replay that
		// reloads through ReloadScene) or, with neither, out to another scene (next level or menu).
		Animator buttons = Hud<GameMenuCanvas>("GameMenuCanvas", true).buttonAnimator;
		buttons.AddState("Hidden", 0f);
		buttons.AddState("MenuIn", 0.5f, new GameMenuOn());
		buttons.AddState("MenuOut", 0.3f);
		buttons.AddState("Reload", 0f, new ReloadScene());
		buttons.AddState("OutToAnotherScene", 0.5f, new GameMenuAnimOutToAnotherScene());
		buttons.AddTransition("Hidden", "MenuIn", "showMenu", true);
		buttons.AddTransition("MenuIn", "MenuOut", "showMenu", false);
		buttons.AddTransition("MenuOut", "Reload", "reload", true, 1f);
		buttons.AddTransition("MenuOut", "Hidden", "countdown", true, 1f);
		buttons.AddTransition("MenuOut", "OutToAnotherScene", "countdown", false, 1f);
		buttons.AddTransition("OutToAnotherScene", "Hidden");
	}

	/// <summary>A HUD object with component T (a canvas shown from the start when shown), its references filled.</summary>
	static T Hud<T>(string name, bool shown, bool animated = false) where T : Component
	{
		T hud = Add<T>(name);
		if (animated) hud.gameObject.AddComponent<Animator>();
		if (hud is CanvasController canvas) canvas.show = shown;
		FillReferences(hud);
		return hud;
	}

	/// <summary>
	/// Fills each unset public reference of c as a scene would hold it: c's own component of that type,
	/// else a new child object named after the field; colour tables get the worlds' colours.
	/// </summary>
	static void FillReferences(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == typeof(Color[]) && f.GetValue(c) == null) f.SetValue(c, hudWorldColors);
			if (!typeof(Object).IsAssignableFrom(f.FieldType) || (Object)f.GetValue(c) != null) continue;
			Object value = f.FieldType == typeof(GameObject) ? null : c.gameObject.GetComponent(f.FieldType);
			if (value == null)
			{
				GameObject child = new GameObject(f.Name);
				child.transform.parent = c.transform;
				value = f.FieldType == typeof(GameObject) ? child : child.AddComponent(f.FieldType);
			}
			f.SetValue(c, value);
		}
	}
}
