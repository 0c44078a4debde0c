// Scenes of the boot chain (Intro → AudioScene → LoadMenu), the splash, the touch-zone main menu and the
// debug scene (DebugPanel, FPS, FramerateSuperHero).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void RegisterBoot()
	{
		// The first scene: prefs and store set up, the intro sound, then on to AudioScene.
		Host.RegisterScene("Intro", () =>
		{
			Add<PrefsManager>("PrefsManager");
			Add<SmartIAPListener>("SmartIAPListener");
			Animator intro = Add<Animator>("Intro");
			intro.AddState("Intro", 3f, new IntroSoundGarrera());
			intro.AddState("Load", 1f, new LoadTutorialOrMenu());
			intro.AddTransition("Intro", "Load");
		});

		Host.RegisterScene("AudioScene", () => Add<Animator>("FadeIn").AddState("FadeIn", 1f, new AudioSceneFadeIn()));

		Host.RegisterScene("Splash", () =>
		{
			GameObject cam = Add<Camera>("Main Camera").gameObject;
			cam.AddComponent<FastBloom>();
			BloomFlickerScript flicker = cam.AddComponent<BloomFlickerScript>();
			flicker.standardBloom = 0.25f; flicker.minBloom = 0.1f; flicker.maxBloom = 0.6f;

			Add<SpriteRenderer>("Water").gameObject.AddComponent<SplashAnimManager>();
			Add<ZommInOnMidanexLogo>("MidanexLogo");
			MoveDaltaraCircle circle = Add<MoveDaltaraCircle>("DaltaraCircle");
			circle.path = new[] { new Vector3(-3, 0, 0), new Vector3(0, 2, 0), new Vector3(3, 0, 0) };
			circle.scale = new[] { new Vector3(2, 2, 1), Vector3.one };
			Add<BuildCircleMesh>("DaltaraOutline").gameObject.AddComponent<ExpandDaltaraOutline>();
			Add<RotateProtons>("Protons");
			Add<PopIconIn>("Icon");
			Add<SpriteRenderer>("Curtain").gameObject.AddComponent<FadeOut>().startDelay = 8f;

			GameObject canvas = Add<Canvas>("Canvas").gameObject;
			Add<Image>("Circle", canvas).gameObject.AddComponent<CircleIn>().scaleExplode = true;
			Radial1 radial = Add<Image>("Radial", canvas).gameObject.AddComponent<Radial1>();
			radial.targetscale = 0.8f; radial.targetscale3 = 1.2f; radial.scaleSecond = true; radial.rotateBy = 180f;
			// The splash animation clip's event at its start.
			radial.startAnimation();
		});

		// The touch-zone menu: a zone on each half of the screen at the camera's two stops (x 0 and 250);
		// the twins jump into trigger boxes that turn a second camera, which then follows the left twin.
		Host.RegisterScene("MainMenu", () =>
		{
			FunCam cam = Add<Camera>("Main Camera").gameObject.AddComponent<FunCam>();
			cam.transform.position = new Vector3(0, 0, -10);
			Add<AudioController>("AudioController");
			TouchZone<Startknapp>("Start", -4.4f).cam = cam;
			TouchZone<Endlessknap>("Back", 245.6f).cam = cam;
			Normalknapp play = TouchZone<Normalknapp>("Play", 254.4f);
			play.level = "LA1";
			play.music = 2;

			GameObject twinCam = Add<Camera>("Twin Camera").gameObject;
			twinCam.transform.position = new Vector3(0, 10, -20);
			twinCam.AddComponent<MoveCameraAndEnableFollow>();
			FollowYCoord follow = twinCam.AddComponent<FollowYCoord>();
			follow.enabled = false;
			follow.target = AddMenuTwin(-3f, true);
			AddMenuTwin(3f, false);
			CameraTrigger<MainMenuMoveCamraLeft>(-3f).mainCamera = twinCam;
			CameraTrigger<MainMenuMoveCameraRight>(3f).mainCamera = twinCam;
		});

		// Level 1 under the NGUI HUD (OldGame.cs) with the debug panel that drives it, the fps label, and
		// the frame-rate guard that turns off the camera's bloom, then three groups of scenery.
		Host.RegisterScene("Debug", () =>
		{
			LayLevel(1, 1);
			Add<DebugPanel>("DebugPanel").uiController = AddOldHud();
			Add<FPS>("FPS");
			Object.FindObjectOfType<FunCam>().gameObject.AddComponent<FastBloom>();
			FramerateSuperHero guard = Add<FramerateSuperHero>("FramerateSuperHero");
			guard.showFPS = true;
			guard.deactivate1 = new[] { Add<SpriteRenderer>("Clouds").gameObject };
			guard.deactivate2 = new[] { Add<SpriteRenderer>("Hills").gameObject };
			guard.deactivate3 = new[] { Add<SpriteRenderer>("Trees").gameObject, Add<SpriteRenderer>("Birds").gameObject };
		});
	}

	/// <summary>A square touch zone 8 units wide, centred at x.</summary>
	static T TouchZone<T>(string name, float x) where T : TouchZoneComponent
	{
		T zone = Add<T>(name);
		zone.transform.position = new Vector3(x, 0, 0);
		zone.GetComponent<EdgeCollider2D>().points = new[] { new Vector2(-4, -4), new Vector2(4, -4), new Vector2(4, 4), new Vector2(-4, 4) };
		return zone;
	}

	/// <summary>A menu twin at x on the ground, with its run and jump animations and a box collider.</summary>
	static GameObject AddMenuTwin(float x, bool left)
	{
		MenuTwin twin = Add<MenuTwin>(left ? "Left Twin" : "Right Twin");
		twin.transform.position = new Vector3(x, 0, 0);
		twin.left = left;
		twin.gameObject.AddComponent<Collider>();
		Animator anim = twin.gameObject.AddComponent<Animator>();
		foreach (string state in new[] { "run", "jumpUp", "jumpDown" }) anim.AddState(state, 0.5f);
		return twin.gameObject;
	}

	/// <summary>A trigger box high above the twin at x.</summary>
	static T CameraTrigger<T>(float x) where T : MonoBehaviour
	{
		T trigger = Add<T>(typeof(T).Name);
		trigger.transform.position = new Vector3(x, 60, 0);
		trigger.gameObject.AddComponent<Collider>().size = new Vector3(2, 10, 1);
		return trigger;
	}
}
