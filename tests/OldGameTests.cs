/*
 * Tests for the endless run and the older in-level HUD, each driven through `Run`, `Program.Step`
 * and `Host` from `GameTest`, then checked against scene objects, static counters and printed
 * lines. Most tests skip the intro because the constructor turns it off. Several tests fix
 * `Random.InitState` first so that dealing pieces and showing hazards repeat exactly. The helpers
 * look up a named endless piece, the scene's `UIController` and the value of a part's first
 * `TweenAlpha`.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The endless run and the older NGUI in-level HUD, and the rules they rest on.</summary>
public class OldGameTests : GameTest
{
	public OldGameTests()
	{
		// xUnit builds a new instance for every test, so each test starts with the intro off
		// unless it sets the flag again.
		Scorekeeping.startWithIntro = false;
	}

	static EndlessComponent Piece(string name)
	{
		// `Single` throws if no piece, or more than one piece, has this name, so a renamed or
		// duplicated piece fails loudly.
		return Object.FindObjectsOfType<EndlessComponent>().Single(p => p.name == name);
	}

	static UIController Hud()
	{
		return Object.FindObjectOfType<UIController>();
	}

	static float Alpha(Component part)
	{
		// Only the first `TweenAlpha` is read, and a part without one throws on the index.
		return part.GetComponents<TweenAlpha>()[0].value;
	}

	[Fact]
	public void EndlessDealsPiecesAheadAndMovesThoseLeftBehindAndScoresThem()
	{
		// Seed 3 fixes which parked pieces are dealt and their gaps, so the counts and the score
		// below repeat on every run.
		Random.InitState(3);
		Run("Endless", "frames:2");
		ScoreBoardEndless board = Hud().scoreBoardEndless;
		// The score label tracks `EndlessController.repositions`: three pieces dealt gives "3",
		// and later four gives "4".
		Assert.Equal("3", board.scoreLabel.text);
		// All but two of the parked pieces are dealt out after the start, one after another.
		EndlessComponent[] dealt = Object.FindObjectsOfType<EndlessComponent>().Where(p => p.transform.position.x > -3300).OrderBy(p => p.transform.position.x).ToArray();
		Assert.Equal(3, dealt.Length);
		float end = -3300;
		foreach (EndlessComponent piece in dealt)
		{
			// Each dealt piece starts 100 to 200 past the previous end. For example, a piece at
			// -3150 that is 400 wide moves `end` to -2750, so the next one must start between
			// -2650 and -2550.
			Assert.InRange(piece.transform.position.x - end, 100, 200);
			Assert.InRange(piece.transform.position.y, 90, 190);
			end = piece.transform.position.x + piece.width;
		}
		Assert.Equal(2, Object.FindObjectsOfType<EndlessComponent>().Count(p => p.free));

		// After 3.5 more seconds the front twin must still be alive and no exception may have been
		// thrown.
		Program.Step("seconds:3.5");
		Assert.Empty(Host.Exceptions);
		NinjaTwin front = Object.FindObjectsOfType<NinjaTwin>().Single(t => t.twinNumber == 0);
		Assert.False(front.dead);
		// The first start piece, left behind by the rear twin, joined the free ones, so one of them was
		// dealt ahead of the others; two stay free.
		Assert.True(Piece("start0").free || Piece("start0").transform.position.x > end);
		// Exactly one piece sits in the 100 to 200 window after the old end, which is the single
		// piece dealt since.
		Assert.Single(Object.FindObjectsOfType<EndlessComponent>(), p => p.transform.position.x - end >= 100 && p.transform.position.x - end <= 200);
		Assert.Equal(2, Object.FindObjectsOfType<EndlessComponent>().Count(p => p.free));
		// Three pieces dealt at the start plus the one dealt now make four.
		Assert.Equal(4, EndlessController.repositions);
		Assert.Equal("4", board.scoreLabel.text);
		// The hill the camera left behind went on ahead.
		Assert.Equal(-1500, Object.FindObjectsOfType<RepeaterComponent>().Single(h => h.name == "hill0").transform.position.x);

		// A death ends the run in the endless state with its score; the level's record is not touched.
		Program.Step("seconds:20");
		AssertPrinted("[log] UIController going from Playing to DoneEndless");
		// The final score is read back from the counter itself, whatever value it reached before
		// the death.
		Assert.Equal(EndlessController.repositions.ToString(), board.scoreLabel.text);
		Assert.Equal("Game over", Hud().gameMenu.mainTextLabel.text);
		Assert.Equal(0, Savings.getRecord(1, 1));
	}

	[Theory]
	[InlineData("Endless", false)]
	[InlineData("OldHUD", true)]
	public void AfterTheIntroOnlyAnEndlessLevelLeavesTheCameraUnclampedOnTheRight(string scene, bool clamped)
	{
		// This theory turns the intro back on, and 6.5 seconds is enough for it to finish in both
		// scenes.
		Scorekeeping.startWithIntro = true;
		Run(scene, "seconds:6.5");
		Assert.False(Scorekeeping.introPlaying);
		// `clampRight` is false in Endless and true in OldHUD.
		Assert.Equal(clamped, Object.FindObjectOfType<FunCam>().clampRight);
	}

	[Fact]
	public void EveryParkedPieceCanBeDealt()
	{
		var dealt = new HashSet<string>();
		// Each of the ten seeds reloads the scene, and the names of the dealt pieces are pooled
		// across seeds.
		for (int seed = 0; seed < 10; seed++)
		{
			Random.InitState(seed);
			Host.LoadScene("Endless");
			Host.Frames(2);
			dealt.UnionWith(Object.FindObjectsOfType<EndlessComponent>().Where(p => p.transform.position.x > -3300).Select(p => p.name));
		}
		// Sorting gives a fixed order to compare against: all five `piece` names show up across
		// the seeds, and no `start` piece is ever dealt.
		Assert.Equal(new[] { "piece0", "piece1", "piece2", "piece3", "piece4" }, dealt.OrderBy(n => n));
	}

	[Fact]
	public void LaterPiecesShowMoreHazards()
	{
		Run("Endless", "frames:1");
		// The seed is set after the first frame, so the 40 calls to `reposition` below draw from a
		// known sequence.
		Random.InitState(1);
		EndlessComponent piece = Piece("piece0");
		int TallBoxesShown(int repositions)
		{
			int shown = 0;
			for (int i = 0; i < 40; i++)
			{
				// The counter is set again before every call, so each of the 40 draws sees the
				// given count.
				EndlessController.repositions = repositions;
				piece.reposition();
				// A tall box counts as shown when `toggle4` sits at local y 0.
				if (piece.toggle4.localPosition.y == 0) shown++;
				// tnt goes with the mine; hidden ones wait 1000 below.
				Assert.Equal(piece.toggle3.localPosition.y == 15, piece.tnt.localPosition.y == 20);
				Assert.True(piece.toggle2.localPosition.y == 0 || piece.toggle2.localPosition.y == -1000);
			}
			return shown;
		}
		Assert.Equal(0, TallBoxesShown(0));
		// With a count of 0 no tall box ever shows, while at 100 at least 30 of the 40 draws show
		// one.
		Assert.InRange(TallBoxesShown(100), 30, 40);
	}

	[Theory]
	[InlineData(RepeaterComponent.RepeatSettings.Off, -900, 0, -900, 0)]
	[InlineData(RepeaterComponent.RepeatSettings.ifXLessThanValue, -900, 0, 500, 0)]
	[InlineData(RepeaterComponent.RepeatSettings.xBothWays, 900, 0, -500, 0)]
	[InlineData(RepeaterComponent.RepeatSettings.XandY, -900, 900, 500, -300)]
	[InlineData(RepeaterComponent.RepeatSettings.ifXNLessThanCam, -1700, 0, 1300, 0)]
	public void SceneryRepeatsByItsSetting(RepeaterComponent.RepeatSettings setting, float x, float y, float toX, float toY)
	{
		RepeaterComponent repeater = Scenes.Add<RepeaterComponent>("scenery");
		repeater.repeatSettings = setting;
		repeater.ifXLessThan = repeater.ifYLessThan = -800;
		repeater.ifXMoreThan = repeater.ifYMoreThan = 800;
		repeater.ifLessXShouldBe = 500; repeater.ifMoreXShouldBe = -500;
		repeater.ifLessYShouldBe = 300; repeater.ifMoreYShouldBe = -300;
		repeater.ifXLessThanCam = 1500;
		repeater.ifXLessThanCamThenAdd = 3000;
		// A new `GameObject` sits at the origin, which gives the camera x 0 in every row.
		repeater.cam = new GameObject("cam").transform;
		repeater.transform.position = new Vector3(x, y, 0);
		Host.Frame();
		Host.Frame();
		Assert.Equal(new Vector3(toX, toY, 0), repeater.transform.position);
	}

	[Fact]
	public void OldHudPausesCountsDownAndShowsGameOverWithItsRecord()
	{
		// The second 30 frames let the pause tweens finish before their alpha values are read.
		Run("OldHUD", "frames:30", "click:UIController.PausePressed", "frames:30");
		UIController ui = Hud();
		AssertPrinted("[screen] mainTextLabel: Paused");
		AssertPrinted("[screen] recordLabel: 0%");
		// Both the game and the grid must be paused.
		Assert.True(Scorekeeping.paused && FunGridManager.paused);
		Assert.Equal(1, Alpha(ui.gameMenu));
		// While paused, the menu is fully shown and the pause button is fully hidden.
		Assert.Equal(0, Alpha(ui.pauseButton));

		Program.Step("click:UIController.ResumePressed");
		Program.Step("seconds:1");
		// A second resume during the count is ignored; the count (3, 2, 1, Go) runs 2.3 s and resumes once.
		Program.Step("click:UIController.ResumeIfPaused");
		Assert.True(FunGridManager.paused);
		// One second into the count, "two" is showing and "one" has not yet faded in.
		Assert.True(Alpha(ui.resumeGameCountdown.two) > 0.5f && Alpha(ui.resumeGameCountdown.one) == 0);
		// Another 1.5 seconds brings the total to 2.5, past the 2.3 second count.
		Program.Step("seconds:1.5");
		Assert.False(Scorekeeping.paused || FunGridManager.paused);
		// `Single` proves that the ignored second resume did not cause a second change of state.
		Assert.Single(Host.Lines, "[log] UIController going from Countdown to Playing");

		// The front twin runs into the box: game over, its percent saved as the new record.
		Host.Lines.Clear();
		Program.Step("seconds:3");
		Program.PrintScreen();
		Assert.Empty(Host.Exceptions);
		AssertPrinted("[log] UIController going from Playing to Done");
		AssertPrinted("[screen] mainTextLabel: Game over");
		AssertPrinted("[screen] newRecord: New record!");
		Assert.Equal(Savings.getRecord(1, 1) + "%", ui.currentRecord.recordLabel.text);
		Assert.InRange(Savings.getRecord(1, 1), 1, 20);
		// The next button stays hidden after a failed run.
		Assert.False(ui.gameMenu.nextButton.gameObject.activeSelf);
		// Pausing after game over is a no-op.
		Program.Step("click:UIController.PauseIfPlaying");
		Assert.False(Scorekeeping.paused);

		Program.Step("click:UIController.RetryPressed");
		// After 0.6 seconds the retry has reloaded LA1.
		Program.Step("seconds:0.6");
		AssertPrinted("[scene] LA1");
	}

	[Theory]
	[InlineData("NextLevelPressed", "LA2")]
	[InlineData("MainMenuPressed", "MenuNewUI")]
	public void OldHudLevelCompletedShowsStarsAndLeadsOn(string button, string scene)
	{
		Run("OldHUD", "frames:30");
		Scorekeeping.starpick(1);
		Scorekeeping.starpick(0);
		// Two stars are picked and the percent is set to 100 so the level completes on the next
		// frames.
		Scorekeeping.setPercent(100);
		Program.Step("frames:30");
		UIController ui = Hud();
		Assert.Equal("Victory!", ui.gameMenu.mainTextLabel.text);
		Assert.Equal(1, Alpha(ui.scoreBoard.starsPanel));
		Assert.Equal(1, Alpha(ui.scoreBoard.secondStar));
		Assert.Equal(0, Alpha(ui.scoreBoard.thirdStar));
		Assert.True(ui.gameMenu.nextButton.GetComponent<UIButton>().isEnabled);
		// The saved record reads 300 while the label shows "100%".
		Assert.Equal(300, Savings.getRecord(1, 1));
		Assert.Equal("100%", ui.currentRecord.recordLabel.text);

		Program.Step("click:UIController." + button);
		Program.Step("seconds:0.6");
		Assert.Empty(Host.Exceptions);
		AssertPrinted("[scene] " + scene);
	}

	[Theory]
	[InlineData(47, "4", "7")]
	[InlineData(5, "", "5")]
	[InlineData(130, "10", "0")]
	public void ScoreBoardSplitsThePercentOverTwoLabels(int percent, string tens, string ones)
	{
		Run("OldHUD", "frames:1");
		ScoreBoard board = Hud().scoreBoard;
		board.SetProgressPercentage(percent);
		Assert.Equal(tens, board.centiLabel.text);
		Assert.Equal(ones, board.milliLabel.text);
	}

	[Fact]
	public void ScoreBoardStarsStopAtThreeAndGoBackOneByOne()
	{
		Run("OldHUD", "frames:30");
		ScoreBoard board = Hud().scoreBoard;
		// Four collects stop at three stars.
		for (int i = 0; i < 4; i++) board.StarCollected();
		Assert.Equal(3, board.numStars);
		board.StarLost();
		// The 30 frames let the fade tween of the lost third star finish.
		Program.Step("frames:30");
		Assert.Equal(0, Alpha(board.thirdStar));
		Assert.Equal(1, Alpha(board.secondStar));
		board.StarLost();
		// Losing three more stars from two ends at zero, not below it, and the whole stars panel
		// fades out.
		board.StarLost();
		board.StarLost();
		Program.Step("frames:30");
		Assert.Equal(0, board.numStars);
		Assert.Equal(0, Alpha(board.starsPanel));
	}
}
