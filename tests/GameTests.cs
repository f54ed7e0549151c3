/*
 * Tests drive the game only through Program's commands and check the scene, the PlayerPrefs file
 * and the printed output. The engine and the game keep their state in statics, so the constructor
 * resets it for each test and the assembly attribute runs the tests one at a time. A scene loaded
 * by LoadLevel is built at the end of a frame and starts in the next one, which is why a load is
 * followed by a wait before checks.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh through example/, with PlayerPrefs in a temporary file, and plays it by commands.
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// GetTempFileName gives an empty file, and setting the path drops the cached values, so no
		// earlier test's progress is read.
		PlayerPrefs.path = Path.GetTempFileName();
		Engine.scene.Clear();
		Engine.quit = false;
		(GameManager.levelNo, GameManager.isMusicObjectCreated, GameManager.totalUsedCheese) = (1, false, 0);
		System.Console.SetOut(output);
		Program.Start();
		Play("wait 0.02");
	}

	string Play(params string[] commands)
	{
		// Clearing first makes the returned string hold only what these commands printed.
		output.GetStringBuilder().Clear();
		foreach (string command in commands) Program.Run(command);
		return output.ToString();
	}

	static GameObject Find(string name) => GameObject.Find(name);

	static string Text(string name) => Find(name).GetComponent<TextMesh>().text;

	static cheeseScript[] Blocks() => GameObject.FindGameObjectsWithTag("cheese").Select(g => g.GetComponent<cheeseScript>()).ToArray();

	void StartScene(string scene, int level)
	{
		GameManager.levelNo = level;
		Application.LoadLevel(scene);
		Play("wait 0.02");
	}

	[Fact]
	public void PlayButtonShrinksOnTapAndOpensLevelSelect()
	{
		GameObject play = Find("playBtn");
		play.SendMessage("OnMouseDown");
		// OnMouseDown alone scales the button to 0.8, and the scale stays there after the click.
		Assert.Equal(0.8f, play.transform.localScale.x, 3);
		Assert.Equal("sound click\n", Play("click playBtn"));
		Assert.Equal(("LevelSelectScene", 0.8f), (Application.loadedLevelName, play.transform.localScale.x));
	}

	[Fact]
	public void SoundButtonSilencesClicksAndItsIconsFollow()
	{
		Assert.Null(Find("soundOff"));
		Assert.Equal("sound click\n", Play("click soundBtn"));
		Assert.Equal((1, null), (PlayerPrefs.GetInt("isSoundOn"), Find("soundOn")));
		// After one tap the clicks are silent, so nothing prints. The escape back home and the
		// next frame's Start then show soundOff.
		Assert.Equal("", Play("click playBtn", "key escape", "wait 0.02"));
		Assert.Null(Find("soundOn"));
		Assert.NotNull(Find("soundOff"));
		Play("click soundBtn");
		Assert.Equal((0, null), (PlayerPrefs.GetInt("isSoundOn"), Find("soundOff")));
	}

	[Fact]
	public void OneMusicPlayerPlaysTheTrackOfEachSceneWhileSoundIsOn()
	{
		Assert.NotNull(Find("menuMusic"));
		Play("click playBtn", "click 1", "wait 0.02");
		Assert.Equal((null, "gameMusic"), (Find("menuMusic"), Find("gameMusic")?.name));
		Play("click homeBtn", "wait 0.1");
		Assert.Single(Engine.scene, g => g.name == "musicPlayer");
		Assert.NotNull(Find("menuMusic"));
		Play("click soundBtn", "wait 0.02");
		Assert.Null(Find("menuMusic"));
	}

	[Fact]
	public void LevelSelectOpensLevelsUpToTheFirstWithoutCoins()
	{
		GameManager.levelNo = 9;
		PlayerPrefs.SetInt("1", 3);
		PlayerPrefs.SetInt("woodsIn1", 6);
		PlayerPrefs.SetInt("2", 1);
		// Coins of 3 for level 1 and 1 for level 2 make 4 active coins. Level 3 is the first
		// without coins, so plates 1 to 3 are open and plate 4 stays locked.
		Play("click playBtn", "wait 0.02");
		Assert.Equal(4, Engine.scene.Count(g => g.name == "coin" && g.activeSelf));
		Assert.Equal("6", Find("wood").GetComponent<UILabel>().text);
		Assert.Equal(new[] { "openPlate", "openPlate", "openPlate", "lockPlate" }, new[] { "1", "2", "3", "4" }.Select(n => Find(n).GetComponent<UIButton>().normalSprite));
		Play("click 4");
		Assert.Equal(("LevelSelectScene", 9), (Application.loadedLevelName, GameManager.levelNo));
		Play("click 3");
		Assert.Equal(("GameScene", 3), (Application.loadedLevelName, GameManager.levelNo));
	}

	[Fact]
	public void GameSceneLaysOutItsLevelAndClearsTheCounters()
	{
		(GameManager.totalCheeseDropped, GameManager.totalCheeseReachedToLine) = (2, 3);
		// The counters are set nonzero beforehand; entering the level clears them and writes
		// woodsIn1 as 0.
		Play("click playBtn", "click 1", "wait 0.02");
		Assert.NotNull(Find("level(Clone)"));
		Assert.NotNull(Find("spawner"));
		Assert.Equal((0, 0), (GameManager.totalCheeseDropped, GameManager.totalCheeseReachedToLine));
		Assert.Contains("woodsIn1\t0", File.ReadAllText(PlayerPrefs.path));
	}

	[Fact]
	public void SpawnerDropsAtMostOneBlockEachHalfSecondAndWarnsPast115Percent()
	{
		Play("click playBtn", "click 1", "drag spawner 490");
		Assert.Equal(1.5f, Find("spawner").transform.position.x, 3);
		Assert.Equal("sound click\n", Play("click spawner"));
		Assert.Equal(1.5f, Blocks().Single().transform.position.x, 3);
		Assert.Equal("", Play("wait 0.4", "click spawner"));
		Assert.Single(Blocks());
		// Three stacks of three stay below the line; level 1's minimum is 7, so the warning waits for the 10th block.
		foreach (string x in new[] { "490", "490", "400", "400", "400", "580", "580", "580" })
			Play("wait 0.5", "drag spawner " + x, "click spawner");
		Assert.Null(Find("warning"));
		Play("wait 0.5", "click spawner");
		Assert.Equal(10, Blocks().Length);
		Assert.NotNull(Find("warning"));
	}

	[Fact]
	public void BlocksFallOffOrTurnSlackWhereTheyTouchSlack()
	{
		// Dragged to 800, the spawner sits at (800 - 400) / 60 ≈ 6.67. A unit box needs |dx| < 6.5
		// to land on the ground, so the block falls past it and counts as dropped.
		Play("click playBtn", "click 1", "drag spawner 800", "click spawner", "wait 2");
		Assert.Equal((0, 1), (Blocks().Length, GameManager.totalCheeseDropped));
		// At 220 the x is -3, over the slack block. Two blocks stack there at -2.5 and -1.5, and
		// both turn slack.
		Play("drag spawner 220", "click spawner", "wait 2", "click spawner", "wait 2");
		Assert.All(Blocks(), b => Assert.True(b.isSlackCheese && b.slackCheese.activeSelf && !b.freshCheese.activeSelf));
		Assert.Equal(-1.5f, Blocks().Max(b => b.transform.position.y), 3);
	}

	[Fact]
	public void TheLineCountsBlocksAtRestAndNotSlackThenCompletesTheLevel()
	{
		Play("click playBtn", "click 1");
		// Three blocks at x 0 rest at -3.5, -2.5 and -1.5, with a top at -1 that is short of the
		// line. The fourth rests at -0.5, and its top at 0 lies inside the line.
		for (int i = 0; i < 3; i++) Play("click spawner", "wait 1.2");
		Assert.DoesNotContain(Blocks(), b => b.isLineTouched);
		Assert.Equal("1", Text("CheeseText"));
		Play("click spawner");
		for (int i = 0; i < 100 && Text("CheeseText") != "0"; i++) Play("wait 0.02");
		cheeseScript top = Blocks().Single(b => b.isLineTouched);
		// setCheese(true) clears isLineTouched. Within 0.1 s the count goes back to 1, and 4
		// blocks are recorded as used.
		top.setCheese(true);
		Assert.False(top.isLineTouched);
		Play("wait 0.1");
		Assert.Equal(("GameScene", "1", 4), (Application.loadedLevelName, Text("CheeseText"), GameManager.totalUsedCheese));
		foreach (cheeseScript b in Blocks()) b.setCheese(false);
		// With every block fresh again, the level completes after more than 1.5 s and within 1.6
		// s.
		Play("wait 1.5");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Play("wait 0.1");
		Assert.Equal("LevelComplateScene", Application.loadedLevelName);
	}

	[Fact]
	public void HudShowsTheLevelAndTheBlocksTheLineStillNeeds()
	{
		StartScene("GameScene", 2);
		Play("wait 0.02");
		Assert.Equal(("Level - 2", "5"), (Text("levelLbl"), Text("CheeseText")));
	}

	/// <summary>
	/// Level 1 starts with 2 coins and a best of 10. The saved coins keep the larger of the old and
	/// new values and the best keeps the smaller used count, so 13 used earns 1 coin yet leaves 2
	/// coins and 10 saved.
	/// </summary>
	[Theory]
	[InlineData(7, 3, 3, 7)]
	[InlineData(8, 2, 2, 8)]
	[InlineData(12, 2, 2, 10)]
	[InlineData(13, 1, 2, 10)]
	public void CoinsFollowTheLevelsMinimumAndTheBestIsKept(int used, int coins, int savedCoins, int best)
	{
		PlayerPrefs.SetInt("1", 2);
		PlayerPrefs.SetInt("woodsIn1", 10);
		GameManager.totalUsedCheese = used;
		StartScene("LevelComplateScene", 1);
		Play("wait 0.02");
		Assert.Null(Find("coin1"));
		// Coins appear one at a time: none after the first frame, only coin1 by 0.2 s later, and
		// all earned ones by 0.6 s.
		Play("wait 0.2");
		Assert.NotNull(Find("coin1"));
		Assert.Null(Find("coin2"));
		Play("wait 0.4");
		Assert.Equal(coins, new[] { "coin1", "coin2", "coin3" }.Count(n => Find(n) != null));
		Assert.Equal((savedCoins, best), (PlayerPrefs.GetInt("1"), PlayerPrefs.GetInt("woodsIn1")));
	}

	[Theory]
	[InlineData("homeBtn", 5, "HomeScene", 5)]
	[InlineData("restartBtn", 5, "GameScene", 5)]
	[InlineData("nextBtn", 45, "GameScene", 46)]
	[InlineData("nextBtn", 46, "GameScene", 1)]
	public void EndOfLevelButtonsOpenTheirScene(string button, int level, string scene, int levelAfter)
	{
		StartScene("LevelComplateScene", level);
		Play("click " + button);
		Assert.Equal((scene, levelAfter), (Application.loadedLevelName, GameManager.levelNo));
	}

	[Theory]
	[InlineData("HomeScene", "HomeScene", true)]
	[InlineData("LevelSelectScene", "HomeScene", false)]
	[InlineData("GameScene", "LevelSelectScene", false)]
	[InlineData("LevelComplateScene", "LevelComplateScene", false)]
	public void EscapeStepsBackOneScreenAndQuitsFromHome(string scene, string after, bool quits)
	{
		Assert.Null(Find("leaderBoard"));
		StartScene(scene, 1);
		// Escape quits from home, steps level select back to home and the game back to level
		// select, and leaves the level-complete scene in place.
		Play("key escape");
		Assert.Equal((after, quits), (Application.loadedLevelName, Engine.quit));
	}

	[Fact]
	public void LevelCompleteShowsTheDefaultInterstitial()
	{
		StartScene("LevelComplateScene", 1);
		Assert.Equal("interstitial default\n", Play("wait 0.02"));
	}

	[Fact]
	public void ViewportCameraFollowsTheRegionBetweenItsCorners()
	{
		StartScene("GameScene", 1);
		Play("wait 0.02");
		Camera viewport = Find("viewport").GetComponent<Camera>();
		// On the 800x600 screen, 0.125 and 0.75 are 100 and 600 pixels of the width, and 0.5 is
		// 300 pixels of the height.
		Assert.Equal((new Rect(0.125f, 0.5f, 0.75f, 0.5f), 0.5f), (viewport.rect, viewport.orthographicSize));
	}
}
