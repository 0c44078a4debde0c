// The level scenes "LA0" (the tutorial, world 1 level 0) and "LA1".."LA8", "LB1".."LB8" (A = world 1,
// B = world 2): score keeping, the course of platforms, obstacles and zones, the twins, camera, input,
// the effects spawner and the record marker; the HUD (LevelHud.cs) goes on top.
//
// The course (x ranges; twins start at -5450 (rear) and -5150 (front), progress 0-100 % from startX -5150
// to endX 1300, won when the front twin passes endX, stopped when the rear one is 400 past it):
//   ground y 95 -5700..-3700 | TheKloss box -4600..-4520 (side obstacle, top y 175) | star -4030..-3970
//   gap -3700..-3500 | ground y 95 -3500..-2500 | ghost -3230..-3170 (in the air) | tnt -2820..-2780
//   pit with a sprett mushroom -2440..-2300 (y -55) | ground y 95 -2200..-1700 | ice y 70 -1700..-1300
//   ground y 45 -1300..-900 | underground dip -880..-500 (y -60, rising to the next ground)
//   ground y 45 -500..300 | mine -120..-80 | icebreaker y 20 300..500 (over a pit; breaks after the front
//   twin, the rear one must jump) with a star above it 370..430 | ground y -5 500..2600 | star 870..930
// The tutorial: tutorialground y 95 -5700..-500, walls (70 high) at -3300 and -2400, stars in the air at
// -3700, -2850, -2000; endX -1500: won between 90 and 95 % (x -1865..-1682), stopped at endX.
using UnityEngine;

public static partial class Scenes
{
	static partial void AddHud(bool tutorial);

	public const float LevelStartX = -5150f, LevelEndX = 1300f, TutorialEndX = -1500f;

	static readonly string[] twinStates = { "run", "jumpUpLoop", "jumpTop", "jumpDown", "Salto", "skid", "crashGround", "crashUp", "crashTop", "swordhitUp", "swordhitDown", "followSword" };

	static partial void RegisterLevels()
	{
		Host.RegisterScene("LA0", () => { LayLevel(1, 0); AddHud(true); });
		for (int world = 1; world <= 2; world++)
			for (int level = 1; level <= 8; level++)
			{
				int w = world, l = level;
				Host.RegisterScene("L" + (char)('A' + w - 1) + l, () => { LayLevel(w, l); AddHud(false); });
			}
	}

	/// <summary>Everything of a level scene but its HUD; level 0 is the tutorial.</summary>
	public static void LayLevel(int world, int level)
	{
		bool tutorial = level == 0;
		// Scorekeeping wakes first (the current level for the rest); the course starts before the twins,
		// which look for the ground below them.
		Scorekeeping score = Add<Scorekeeping>("Scorekeeping");
		score.worldNumber = world;
		score.levelNumber = level;
		Add<FunGridManager>("FunGridManager");
		if (tutorial) LayTutorialCourse();
		else LayCourse(world == 1 ? "homelandground" : "forestground");

		NinjaLevel ninjaLevel = Add<NinjaLevel>("NinjaLevel");
		ninjaLevel.startX = LevelStartX;
		ninjaLevel.endX = tutorial ? TutorialEndX : LevelEndX;
		ninjaLevel.tutorialLevel = tutorial;
		Twin(-5150);
		Twin(-5450);

		CamTarget target = Add<CamTarget>("CamTarget");
		target.isTutorial = tutorial;
		target.offset = new Vector2(250, 100);
		FunCam cam = Add<Camera>("Main Camera").gameObject.AddComponent<FunCam>();
		// The intro flies from the finish back to the twins.
		cam.transform.position = new Vector3(tutorial ? -5050 : LevelEndX, 195, -1200);
		cam.camTarget = target.transform;
		cam.clampRight = cam.clampTop = cam.clampBottom = true;
		cam.maxX = 2600; cam.maxY = 1500; cam.minY = -600;
		Add<InputControl>("InputControl");

		Spawner spawner = Add<Spawner>("Spawner");
		spawner.smokePrefab = Prefab<Smoke>("Smoke", "smoke");
		spawner.pikselpartikkelPrefab = Prefab<Pikselpartikkel>("Pikselpartikkel");
		spawner.pikselpartikkelPrefab.sprites = new[] { new Sprite("piksel") };
		spawner.pikselpartikkelPrefab.acceleration = new Vector2(0, -1);
		spawner.bloodDropPrefab = Prefab<BloodDrop>("BloodDrop", "bloodair", "bloodhit");
		spawner.bloodDropPrefab.animator = spawner.bloodDropPrefab.GetComponent<Animator>();
		spawner.bloodDropPrefab.bloodDropPrefab = spawner.bloodDropPrefab;
		spawner.bloodDropPrefab.acceleration = new Vector2(0, -1);
		spawner.swordPrefab = Prefab<Sword>("Sword");
		spawner.swordPrefab.acceleration = new Vector2(0, -1.5f);
		spawner.swordPrefab.rotationSpeed = 12;

		RecordIndicator record = Add<RecordIndicator>("RecordIndicator");
		record.transform.position = new Vector3(-10000, 200, 0);
		FillReferences(record);
		if (tutorial) Add<Animator>("cloud", new GameObject("linewrap")).AddState("cloud", 1f);
		else Add<SpriteRenderer>("whiteblink");
	}

	static void LayCourse(string ground)
	{
		Platform(ground, -5700, -3700, 95);
		Edge<ObstacleComponent>("TheKloss", -4600, 95, new Vector2(0, 0), new Vector2(0, 80));
		Platform("TheKloss", -4600, -4520, 175);
		Zone("star", -4000, 300);
		Platform(ground, -3500, -2500, 95);
		Zone("ghost", -3200, 300);
		Zone("tnt", -2800, 115, 40, 40);
		Add<Animator>("mushroom", Platform("sprett", -2440, -2300, -55).gameObject).AddState("sprett", 0.5f);
		Platform(ground, -2200, -1700, 95);
		Platform("ice", -1700, -1300, 70);
		Platform(ground, -1300, -900, 45);
		PlatformComponent dip = Edge<PlatformComponent>("underground", -880, -60, new Vector2(0, 0), new Vector2(280, 0), new Vector2(380, 105));
		dip.right = Platform(ground, -500, 300, 45);
		dip.right.left = dip;
		Zone("mine", -100, 60, 40, 30);
		Platform("icebreaker", 300, 500, 20).transform.parent = new GameObject("IceBreaker").transform;
		Zone("star", 400, 230);
		Platform(ground, 500, 2600, -5);
		Zone("star", 900, 200);
	}

	static void LayTutorialCourse()
	{
		Platform("tutorialground", -5700, -500, 95);
		foreach (float x in new[] { -3300f, -2400f })
			Edge<ObstacleComponent>("tutorialground", x, 95, new Vector2(0, 0), new Vector2(0, 70));
		foreach (float x in new[] { -3700f, -2850f, -2000f })
			Zone("star", x, 300);
	}

	/// <summary>A platform, obstacle or zone of this kind at (x, y), its line through these points around it.</summary>
	static T Edge<T>(string kind, float x, float y, params Vector2[] points) where T : EdgeComponent
	{
		T edge = Add<T>(kind);
		edge.transform.position = new Vector3(x, y, 0);
		edge.GetComponent<EdgeCollider2D>().points = points;
		edge.kinds = new[] { kind };
		return edge;
	}

	static PlatformComponent Platform(string kind, float fromX, float toX, float y)
	{
		return Edge<PlatformComponent>(kind, fromX, y, new Vector2(0, 0), new Vector2(toX - fromX, 0));
	}

	static ZoneComponent Zone(string kind, float x, float y, float width = 60, float height = 100)
	{
		float w = width / 2, h = height / 2;
		return Edge<ZoneComponent>(kind, x, y, new Vector2(-w, -h), new Vector2(w, -h), new Vector2(w, h), new Vector2(-w, h));
	}

	/// <summary>Body point for zones; front points (low and high) for obstacles while running forwards.</summary>
	static void CrashPoints(PhysicsComponent body, params Vector2[] front)
	{
		body.crashPoints = front.Length > 0 ? new[] { new Vector2(0, 40) } : new Vector2[0];
		body.crashPointsPosSpeedX = body.crashPointsPosPlatformSpeed = front;
		body.crashPointsNegSpeedX = body.crashPointsPosSpeedY = body.crashPointsNegSpeedY = body.crashPointsNegPlatformSpeed = new Vector2[0];
	}

	static NinjaTwin Twin(float x)
	{
		NinjaTwin twin = Add<NinjaTwin>("NinjaTwin");
		twin.transform.position = new Vector3(x, 95, 0);
		CrashPoints(twin, new Vector2(15, 10), new Vector2(15, 60));
		SpriteRenderer body = Add<SpriteRenderer>("sprite", twin.gameObject);
		body.sprite = new Sprite("run_0");
		twin.animator = body.gameObject.AddComponent<Animator>();
		foreach (string state in twinStates) twin.animator.AddState(state, 0.5f);
		twin.trail = Add<TrailRenderer>("trail", twin.gameObject);
		twin.trailGhost = Add<TrailRenderer>("trailGhost", twin.gameObject);
		twin.shadow = Add<SpriteRenderer>("shadow").gameObject;
		return twin;
	}

	/// <summary>An effect prefab with component T and, given states, an animator playing them.</summary>
	static T Prefab<T>(string name, params string[] states) where T : Component
	{
		T prefab = Add<T>(name);
		prefab.gameObject.AddComponent<SpriteRenderer>();
		if (states.Length > 0)
		{
			Animator animator = prefab.gameObject.AddComponent<Animator>();
			foreach (string state in states) animator.AddState(state, 0.5f);
		}
		if (prefab is PhysicsComponent body) CrashPoints(body);
		Host.MakePrefab(prefab.gameObject);
		return prefab;
	}
}
