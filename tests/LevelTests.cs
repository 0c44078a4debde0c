using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Playing a level scene, its achievement rules, Scorekeeping's rules and the twins' physics.</summary>
public class LevelTests : GameTest
{
	public LevelTests()
	{
		Scorekeeping.startWithIntro = false;
	}

	/// <summary>The start program's steps for a run of scene that taps at these frames (R right, L left) and ends at frame end.</summary>
	internal static string[] Script(string scene, int end, params (int frame, char side)[] taps)
	{
		var steps = new List<string> { scene };
		int at = 0;
		foreach ((int frame, char side) in taps)
		{
			steps.Add("frames:" + (frame - at));
			steps.Add(side == 'R' ? "tap:right" : "tap:left");
			at = frame + 2;
		}
		steps.Add("frames:" + (end - at));
		return steps.ToArray();
	}

	// Without intro: the front twin jumps the box, the gap and into the ghost (then runs through tnt and
	// mine); the rear one jumps the box, the first star, the gap, tnt, mine, the hole of the broken ice
	// (second star) and the last star. 10 jumps, all three stars by the rear twin.
	internal static readonly (int, char)[] winningTaps = { (56, 'R'), (106, 'L'), (208, 'L'), (230, 'R'), (280, 'L'), (292, 'R'), (415, 'L'), (874, 'L'), (966, 'L'), (1060, 'L') };

	static NinjaTwin Twin(int number)
	{
		return Object.FindObjectsOfType<NinjaTwin>().Single(t => t.twinNumber == number);
	}

	static bool[] Saved(int world, int level)
	{
		return Savings.getAchievements(world, level);
	}

	[Fact]
	public void PlayingALevelSkipsTheIntroJumpsAndWins()
	{
		Scorekeeping.startWithIntro = true;
		// A left tap at frame 60 skips the intro (and jumps the rear twin); then the winning taps, 60
		// frames later (they would miss if the twins had not waited for the intro), and a double jump of
		// the rear twin into the last star.
		Run(Script("LA1", 1300, new[] { (60, 'L') }.Concat(winningTaps.Select(t => (t.Item1 + 60, t.Item2))).Append((1134, 'L')).ToArray()));

		Assert.Empty(Host.Exceptions);
		AssertPrinted("[audio] DoubleJump");
		AssertPrinted("[audio] Sprettsopp1");
		Assert.True(Scorekeeping.victory && !Scorekeeping.gameover && Scorekeeping.newLevelUnlocked);
		Assert.True(Twin(0).levelIsCompleted && Twin(1).levelIsCompleted);
		Assert.Equal(3, Scorekeeping.stars);
		Assert.Equal(100, Scorekeeping.percent);
		Assert.True(GameObject.Find("RecordIndicator").GetComponent<RecordIndicator>().taken);
		Assert.Equal(400, Savings.getRecord(1, 1));
		Assert.False(Savings.isLocked(1, 2));
		// 12 jumps miss W1L1's "jump 10 times"; no box landing and the rear twin's three stars count.
		Assert.Equal(new[] { false, true, true }, Saved(1, 1));
	}

	[Theory]
	[InlineData("LA1", 1, 1, true, true, true)]     // 10 jumps, no box landing, rear twin all stars
	[InlineData("LA3", 1, 3, true, false, false)]   // rear all stars; a ghost picked; not 9 jumps
	[InlineData("LB1", 2, 1, false, false, true)]   // landed on the mushroom; not 14 jumps
	[InlineData("LB5", 2, 5, false, false, true)]   // was underground; not 12 jumps; rear 3 stars, front none
	public void EachLevelJudgesItsOwnThreeRulesOnTheRun(string scene, int world, int level, bool first, bool second, bool third)
	{
		Run(Script(scene, 1180, winningTaps));

		Assert.Empty(Host.Exceptions);
		Assert.True(Scorekeeping.victory);
		Assert.Equal(new[] { first, second, third }, Saved(world, level));
		Assert.Equal(first || second || third, Scorekeeping.newAchievement);
	}

	[Theory]
	[InlineData("LA1", 0, 0, 100, 1, 2)]
	[InlineData("LA8", 2, 0, 300, 2, 1)]          // the last level of world 1 unlocks world 2
	[InlineData("LB8", 3, 0, 400, 0, 0)]          // the last level: the game is completed
	[InlineData("LA1", 1, 400, 400, 1, 2)]        // an earlier better result stays
	public void WinningSavesARecordWithItsStarsAndUnlocksTheNextLevel(string scene, int stars, int before, int after, int nextWorld, int nextLevel)
	{
		Run(scene, "frames:2");
		Level current = Scorekeeping.currentLevel;
		if (before > 0) Savings.saveRecord(current.worldNumber, current.levelNumber, before);
		Scorekeeping.stars = stars;
		Scorekeeping.setPercent(100);

		Assert.True(Scorekeeping.victory);
		Assert.Equal(after, Savings.getRecord(current.worldNumber, current.levelNumber));
		Assert.Equal(before < after, Scorekeeping.record);
		Assert.Equal(nextWorld == 0, Scorekeeping.gameCompleted);
		Assert.Equal(nextWorld == 2 && current.worldNumber == 1, Scorekeeping.newWorldUnlocked);
		if (nextWorld > 0) Assert.False(Savings.isLocked(nextWorld, nextLevel));
	}

	[Theory]
	[InlineData(0, 8, -4634f)]       // the marker moves to the new record
	[InlineData(50, 50, -1925f)]     // 8 % doesn't beat 50 %: nothing saved, the marker stays at 50 %
	public void ATwinRunningIntoTheBoxDiesAndOnlyABetterPercentIsSaved(int before, int after, float markerX)
	{
		if (before > 0) Savings.saveRecord(1, 1, before);
		Run("LA1", "frames:120");

		NinjaTwin front = Twin(0);
		Assert.True(front.dead && front.transform.position.x < -4600);
		Assert.True(Scorekeeping.gameover);
		Assert.Equal(after, Savings.getRecord(1, 1));
		Assert.Equal(before < after, Scorekeeping.record);
		Assert.Equal(markerX, GameObject.Find("RecordIndicator").transform.position.x, 0);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PauseFreezesTheLevelAndResumeGoesOn()
	{
		Run("LA1", "frames:20");
		Scorekeeping.pause();
		float x = Twin(0).transform.position.x;
		Host.Frames(20);
		Assert.Equal(x, Twin(0).transform.position.x);

		Scorekeeping.countdown = true;
		Scorekeeping.resume();
		Host.Frames(20);
		Assert.False(Scorekeeping.paused || Scorekeeping.countdown || FunGridManager.paused);
		Assert.Equal(x + 120, Twin(0).transform.position.x, 0);
	}

	[Theory]
	[InlineData("LA1", true, false, "MenuNewUI")]
	[InlineData("LA1", false, false, "LA2")]
	[InlineData("LA8", false, false, "LB1")]
	[InlineData("LB3", false, true, "LB3")]       // replay
	public void AfterTheGameMenuTransitionTheRightSceneLoads(string scene, bool toMenu, bool replay, string next)
	{
		Run(scene, "frames:2");
		Scorekeeping.toMenu = toMenu;
		if (replay) Scorekeeping.Instance.reloadAfterTransition();
		else Scorekeeping.Instance.menuAfterTransition();
		Host.Frames(2);

		Assert.Equal(new[] { "[scene] " + scene, "[scene] " + next }, Host.Lines.Where(l => l.StartsWith("[scene]")));
	}

	[Theory]
	[InlineData(-1650f, 150f, "ice", 70f, 30, "ice", 70f)]                          // lands on the ice, runs along it
	[InlineData(-850f, 0f, "underground", -60f, 70, "homelandground", 45f)]         // lands in the dip, runs up into the next ground
	public void AFallingTwinLandsOnThePlatformBelowAndRunsAlongIt(float x, float y, string lands, float landY, int frames, string runsOn, float runY)
	{
		Run("LA1", "frames:2");
		NinjaTwin front = Twin(0);
		front.platform = null;
		front.speed = new Vector2(12, 0);
		front.transform.position = new Vector3(x, y, 0);
		Host.Frames(20);
		Assert.Equal(lands, front.platform.kinds[0]);
		Assert.Equal(landY, front.transform.position.y, 0);

		float landedX = front.transform.position.x;
		Host.Frames(frames);
		Assert.Equal(runsOn, front.platform.kinds[0]);
		Assert.Equal(runY, front.transform.position.y, 0);
		Assert.True(front.transform.position.x > landedX + 150);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheCameraFollowsTheHigherTwinWhenTheyAreFarApartUpAndDown()
	{
		Run("LA1", "frames:2");
		FunGridManager.paused = true;
		Twin(0).transform.position = new Vector3(-4000, 1600, 0);
		Twin(1).transform.position = new Vector3(-4000, 100, 0);
		Host.Frames(1);

		Assert.InRange(Object.FindObjectOfType<CamTarget>().nextPos.y, 1690f, 1710f);
	}

	[Fact]
	public void RunningOffAnEdgeIntoAnObstacleStopsAtTheObstacle()
	{
		PlatformComponent edge = new GameObject("edge").AddComponent<PlatformComponent>();
		edge.polyLine = new PolyLine2D(new Vector2(0, 0), new Vector2(100, 0));
		ObstacleComponent wall = new GameObject("wall").AddComponent<ObstacleComponent>();
		wall.polyLine = new PolyLine2D(new Vector2(105, -50), new Vector2(105, 50));
		FunGridManager.platforms = new[] { edge };
		FunGridManager.obstacles = new[] { wall };
		PhysicsComponent runner = new GameObject("runner").AddComponent<PhysicsComponent>();
		runner.crashPoints = new[] { new Vector2(0, 10) };
		runner.crashPointsPosSpeedX = runner.crashPointsNegSpeedX = runner.crashPointsPosSpeedY = runner.crashPointsNegSpeedY = new Vector2[0];
		runner.crashPointsPosPlatformSpeed = runner.crashPointsNegPlatformSpeed = new Vector2[0];
		runner.obstacleSettings = PhysicsComponent.ObstacleSettings.ZeroSpeed;
		runner.transform.position = new Vector3(98, 0, 0);
		runner.platform = edge;
		runner.platformPosition = 98;
		runner.platformSpeed = 10;

		runner.fixedUpdate();

		Assert.Null(runner.platform);
		Assert.Equal(105, runner.transform.position.x, 3);
	}

	// A bent line: 3 along x, then 4 up.
	static readonly PolyLine2D bent = new PolyLine2D(new Vector2(0, 0), new Vector2(3, 0), new Vector2(3, 4));

	[Theory]
	[InlineData(0f, true, 0f, 0f)]
	[InlineData(1.5f, true, 1.5f, 0f)]
	[InlineData(5f, true, 3f, 2f)]        // 2 up the second segment
	[InlineData(7f, true, 3f, 4f)]
	[InlineData(-1f, false, 0f, 0f)]
	[InlineData(7.5f, false, 3f, 4f)]
	public void PointFromTFollowsTheBentLine(float t, bool inside, float px, float py)
	{
		Assert.Equal(7, bent.totalLength);
		Assert.Equal(inside, bent.pointFromT(t, out Vector2 point));
		Assert.Equal(new Vector2(px, py), point);
	}

	[Fact]
	public void ARotatedLineKeepsItsLength()
	{
		PolyLine2D line = new PolyLine2D(new Vector2(0, 0), new Vector2(3, 0), new Vector2(3, 4));
		line.rotate(Vector2.zero, Mathf.PI / 2);
		line.rotationFromOriginalPoints(Vector2.zero, Mathf.PI);

		Assert.Equal(7, line.totalLength, 3);
		Assert.False(line.pointFromT(7.5f, out _));
	}

	[Fact]
	public void IntersectionPointFindsWhereSegmentsCross()
	{
		Assert.True(PolyLine2D.intersectionPoint(new Vector2(0, 0), new Vector2(4, 4), new Vector2(0, 4), new Vector2(4, 0), out Vector2 cross));
		Assert.Equal(new Vector2(2, 2), cross);
		Assert.True(PolyLine2D.intersectionPoint(new Vector2(3, 2), new Vector2(5, 2), new Vector2(3, 0), new Vector2(3, 4), out Vector2 end));
		Assert.Equal(new Vector2(3, 2), end);
		Assert.False(PolyLine2D.intersectionPoint(new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1), out _));
		Assert.False(PolyLine2D.intersectionPoint(new Vector2(0, 0), new Vector2(1, 1), new Vector2(3, 0), new Vector2(2, 1), out _));

		// Through the bent line: the hit on its second segment, 5 along it.
		Assert.True(bent.collisionPoint(new Vector2(5, 1), new Vector2(1, 3), out Vector2 hit, out float t));
		Assert.Equal(new Vector2(3, 2), hit);
		Assert.Equal(5, t, 3);
	}
}
