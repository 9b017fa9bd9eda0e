/*
 * Plays each mini-game scene through Play's text commands and checks what the player sees and
 * keeps: label texts, shown panels, values saved through Load, and Play.Pet's fields. Every test
 * starts with InScene, which takes a room from Play.InRoom(1), loads the scene and lets two frames
 * pass before the test acts. Time moves only through Play commands, so each wait is given in
 * seconds and Until polls one frame at a time. Several tests follow a result with a restart or an
 * exit to check that a reward is paid only once. Level state is read from the controllers' static
 * thisScript and thisScr fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using P31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MiniGameTests
	{
		static Play InScene(string scene)
		{
			var play = Play.InRoom(1);
			play.Do("load " + scene, "frames 2");
			return play;
		}

		static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

		/// <summary>Frames until the label shows text (at most 5 s).</summary>
		static void Until(Play play, string label, string text)
		{
			// Polls one frame at a time; at the engine's fixed 0.02 s step, 250 frames are 5 s. If
			// the text never appears, the assert after the loop reports the last text seen.
			for (int i = 0; i < 250 && Label(label) != text; i++) play.Do("frames 1");
			Assert.Equal(text, Label(label));
		}

		/// <summary>The memory cells by the picture under them.</summary>
		static List<IGrouping<int, GameObject>> Pairs()
		{
			// Inactive cells are left out, and grouping by nomPic puts together the two cells that
			// share a picture, so the tests can click them one after the other.
			return UnityEngine.Engine.SceneObjects.Where(go => go.activeInHierarchy && go.GetComponent<cellProperty>() != null)
				.GroupBy(go => go.GetComponent<cellProperty>().nomPic).ToList();
		}

		[Fact]
		public void MemoryPairsAreRemovedAndAllPairsWin()
		{
			var play = InScene("MemoryGame");
			var pairs = Pairs();
			// A fresh board has 12 cells: six pictures, two cells each.
			Assert.Equal(6, pairs.Count);
			Assert.All(pairs, p => Assert.Equal(2, p.Count()));
			foreach (var pair in pairs)
				play.Do("click Board/" + pair.First().name + "/Cover", "click Board/" + pair.Last().name + "/Cover", "wait 0.7");
			Assert.Equal("You win!", Label("labResult"));
			// The score starts at 10 (one miss leaves 9) and each pair adds 3, so six pairs give
			// 10 + 6 * 3 = 28 as the saved best.
			Assert.Equal(10 + 6 * 3, Load.LoadInt(settings.keyMaxScoreMemoryGame));
			// The tests that pay nothing end at 100, so a win adds 20.
			Assert.Equal(120, Play.Pet.kolMonet);
			Assert.InRange(Play.Pet.radost, 29f, 30f);
		}

		[Fact]
		public void MemoryMissCoversAgainAndScoreBelowZeroEndsTheGame()
		{
			var play = InScene("MemoryGame");
			var pairs = Pairs();
			// These are cells of two different pictures, so clicking both is a miss.
			string a = "Board/" + pairs[0].First().name, b = "Board/" + pairs[1].First().name;
			play.Do("click " + a + "/Cover", "click " + b + "/Cover", "frames 1");
			// Right after the second click the first cell's Cover is gone; 0.7 s later the miss
			// puts it back.
			Assert.Null(GameObject.Find(a + "/Cover"));
			play.Do("wait 0.7");
			Assert.NotNull(GameObject.Find(a + "/Cover"));
			Assert.Equal("Score: 9", Label("labScore"));
			// Ten more misses take the score from 9 to -1; going below zero ends the game with
			// nothing paid, so kolMonet stays 100.
			for (int i = 0; i < 10; i++) play.Do("click " + a + "/Cover", "click " + b + "/Cover", "wait 0.7");
			Assert.Equal("Game Over", Label("labResult"));
			Assert.Equal(100, Play.Pet.kolMonet);
		}

		[Fact]
		public void MemoryTimeOutEndsTheGameAndRestartReloads()
		{
			var play = InScene("MemoryGame");
			play.Do("wait 60");
			Assert.Equal("Game Over", Label("labResult"));
			Assert.True(play.Shows("panel resultPanel 1"));
			// A restart hides the result panel and sets the clock back near its start.
			play.Do("click resultPanel/RestartBtn", "frames 2");
			Assert.False(play.Shows("resultPanel"));
			Assert.Equal("Time: 00:59", Label("labTime"));
		}

		[Fact]
		public void RocketBoyCountsDownTakesTapsAndFliesUntilSpeedRunsOut()
		{
			var play = InScene("RocketBoyGame");
			play.Do("wait 1");
			Assert.Equal("5", Label("labOtschet"));
			// Taps during the countdown are counted; ten of them bring the shown speed to 110.
			for (int i = 0; i < 10; i++) play.Do("touch began 500 300");
			Assert.Equal("OUR SPEED: 110", Label("labSpeed"));
			play.Do("wait 5.5");
			Assert.Equal("GO!", Label("labOtschet"));
			// Tilt is set back to 0 afterwards, so later frames keep the x position checked next.
			play.Do("tilt 5", "frames 20", "tilt 0");
			Assert.Equal(3f, GameObject.Find("RocketBoy").transform.position.x);
			// Substring(11) skips "OUR SPEED: ", which is 11 characters, and leaves only the
			// number.
			float speed = float.Parse(Label("labSpeed").Substring(11));
			play.Do("trigger enter RocketBoy CoinPrefab", "frames 1");
			Assert.True(float.Parse(Label("labSpeed").Substring(11)) > speed);
			// Six more seconds use up the speed, and the flight ends with the result panel.
			play.Do("wait 6");
			Assert.True(play.Shows("panel resultPanel 1"));
			int height = (int)GameObject.Find("RocketBoy").transform.position.y;
			Assert.Equal("YOUR RESULTS " + height, Label("labResult"));
			Assert.Equal(height, Load.LoadInt(settings.keyMaxHight));
			// Integer division pays 2 per full 20 of height; for example, height 250 gives 100 + 2
			// * 12 = 124.
			Assert.Equal(100 + 2 * (height / 20), Play.Pet.kolMonet);
			play.Do("click resultPanel/RestartBtn", "frames 2");
			Assert.False(play.Shows("resultPanel"));
			// A restart puts the boy back at height 0.
			Assert.Equal(0f, GameObject.Find("RocketBoy").transform.position.y);
		}

		/// <summary>Clicks every winx tile until it stands upright; returns how many tiles there are.</summary>
		static int TurnWinxTilesUpright(Play play)
		{
			var cells = UnityEngine.Engine.SceneObjects.Where(go => go.activeInHierarchy && go.tag == "cellTag").ToList();
			foreach (var cell in cells)
			{
				// Rounds the tile's angle to quarter turns and clicks once for each; for example,
				// 270 degrees gives 3 clicks.
				int turns = Mathf.RoundToInt(cell.transform.Find("Texture").localEulerAngles.z / 90f);
				for (int i = 0; i < turns; i++) play.Do("click AnchorCenter/" + cell.name + "/Button");
			}
			return cells.Count;
		}

		[Fact]
		public void WinxTilesTurnByClicksAndAllUprightWinsTheLevel()
		{
			var play = InScene("puzzleWinx");
			play.Do("frames 5");
			// The tiles' textures are kept before the level changes, so the check below can see
			// them gone.
			var tiles = UnityEngine.Engine.SceneObjects.Where(go => go.tag == "cellTag").Select(go => go.GetComponentInChildren<UITexture>().mainTexture).ToList();
			Assert.Equal(12, TurnWinxTilesUpright(play));
			Assert.Equal("You win!!!", Label("labResult"));
			// The key is keyMinTimePuzzle joined with level index 0; any value above 0 shows a
			// time was saved for that level.
			Assert.True(Load.LoadFloat(settings.keyMinTimePuzzle + 0) > 0f);
			play.Do("wait 1.1");
			// 1.1 s after the win, the next level, index 1, is running.
			Assert.Equal(1, winxController.thisScript.winxLevel);
			// The next puzzle's tiles are cut anew; the old tiles' textures are gone with them.
			Assert.All(tiles, t => Assert.True(t == null));
			Assert.True(Load.LoadBool(winxController.keyOpenPuzzle + 0) && Load.LoadBool(winxController.keyOpenPuzzle + 1));
		}

		[Fact]
		public void WinxTimeOutShowsTheResultAndPaysTheLevelsWonOnce()
		{
			var play = InScene("puzzleWinx");
			play.Do("frames 5");
			TurnWinxTilesUpright(play);
			// Once the level is won, 50 s pass without moves and the time runs out.
			play.Do("wait 1.1", "wait 50");
			Assert.Equal("Game over!!!", Label("labResult"));
			Assert.True(play.Shows("label resultPanel/labYourRew: Your reward: 20 coins"));
			Assert.True(play.Shows("panel resultPanel 1"));
			// The 20 shown on the panel is paid once: 100 becomes 120, and neither the restart nor
			// the exit after it adds more.
			Assert.Equal(120, Play.Pet.kolMonet);
			play.Do("click resultPanel/RestartBtn", "frames 5");
			Assert.False(play.Shows("resultPanel"));
			play.Do("click ExitBtn", "frames 1");
			Assert.Equal(120, Play.Pet.kolMonet);
		}

		[Fact]
		public void FallingBallHitsCostLivesAndTheThirdEndsTheGameAndPaysOnce()
		{
			var play = InScene("falling_ball");
			play.Do("wait 4.2");
			Assert.Equal(string.Empty, Label("labOtschet"));
			play.Do("tilt 10", "frames 20", "tilt 0");
			// Tilt 10 for 20 frames leaves the player at x 1.9, checked to three decimals.
			Assert.Equal(1.9f, GameObject.Find("Player").transform.position.x, 3);
			// Past the first level's 20 s its reward is earned.
			play.Do("wait 24");
			// Substring(7) skips "Score: "; any positive score shows that the first level's reward
			// was counted.
			Assert.True(int.Parse(Label("labScore").Substring(7)) > 0);
			Assert.Equal(1, fallingBallController.thisScr.curLevel);
			// One hit removes the life2 icon.
			play.Do("trigger enter Player FallingBall(Clone)");
			Assert.Null(GameObject.Find("life2"));
			Until(play, "labOtschet", "Try again");
			play.Do("wait 1.5", "trigger enter Player FallingBall(Clone)");
			Until(play, "labOtschet", "Last live");
			// The third hit ends the game and pays 10, so 100 becomes 110; balls still falling are
			// removed, and the exit after it pays nothing more.
			play.Do("wait 1.5", "trigger enter Player FallingBall(Clone)", "frames 2");
			Assert.True(play.Shows("panel resultPanel 1"));
			Assert.True(play.Shows("label resultPanel/labYourRew: Your reward: 10 coins"));
			Assert.Equal(110, Play.Pet.kolMonet);
			Assert.Empty(GameObject.FindGameObjectsWithTag("fallingBall"));
			play.Do("click ExitBtn", "frames 1");
			Assert.Equal(110, Play.Pet.kolMonet);
		}

		[Fact]
		public void FallingBallLevelTimeCompletesALevelAndRestartStartsOver()
		{
			var play = InScene("falling_ball");
			play.Do("wait 26");
			Assert.Equal(1, fallingBallController.thisScr.curLevel);
			// A hit followed by a restart brings the lives back and sets the level count to 0.
			play.Do("wait 2", "trigger enter Player FallingBall(Clone)", "click resultPanel/RestartBtn", "frames 2");
			Assert.NotNull(GameObject.Find("life2"));
			Assert.Equal(0, fallingBallController.thisScr.curLevel);
			// Exit mid-game pays the levels completed since.
			play.Do("wait 26", "click ExitBtn", "frames 1");
			// Another 26 s complete one level, and the exit pays it: 110, the same 10 as in the
			// game-over test.
			Assert.Equal(110, Play.Pet.kolMonet);
			// A restart while the level's last balls fall, or after a hit: the countdown runs with
			// no level end and no balls.
			play.Do("load falling_ball", "frames 2", "wait 24.2");
			// At 24.2 s the level's time is up while its balls still fall, which isMustNextLevel
			// shows.
			Assert.True(fallingBallController.thisScr.isMustNextLevel);
			play.Do("click resultPanel/RestartBtn", "wait 2");
			Assert.Equal(0, fallingBallController.thisScr.curLevel);
			Assert.Empty(GameObject.FindGameObjectsWithTag("fallingBall"));
			play.Do("wait 3", "trigger enter Player FallingBall(Clone)", "click resultPanel/RestartBtn", "wait 1.5");
			Assert.Empty(GameObject.FindGameObjectsWithTag("fallingBall"));
			Assert.Equal("2", Label("labOtschet"));
		}

		[Fact]
		public void PopperBallLaunchesUpAndTakesTheFreeCellBelowTheBallItHits()
		{
			var play = InScene("Popper");
			var mine = UnityEngine.Engine.SceneObjects.Single(go => go.GetComponent<myPopperBall>() != null);
			// A release at x 512, the middle of the 1024-wide screen, sends the ball straight up,
			// so its x stays 0.
			play.Do("touch ended 512 600", "frames 10");
			Assert.True(mine.transform.position.y > -4f);
			Assert.Equal(0f, mine.transform.position.x, 3);
			var target = UnityEngine.Engine.SceneObjects.First(go => go.tag == "popperBalls" && go != mine && go.transform.position == new Vector3(0.5f, 4f, 0f));
			// The collide command names each object with its index among the active objects of the
			// same name.
			int k = UnityEngine.Engine.SceneObjects.Where(go => go.activeInHierarchy && go.name == mine.name).ToList().IndexOf(mine);
			int t = UnityEngine.Engine.SceneObjects.Where(go => go.activeInHierarchy && go.name == target.name).ToList().IndexOf(target);
			play.Do("collide " + mine.name + "[" + k + "] " + target.name + "[" + t + "]");
			// Hitting the ball at (0.5, 4) leaves the launched ball one unit lower, at (0.5, 3),
			// and grid cell [3, 4, 0] holds its type.
			Assert.Equal(new Vector3(0.5f, 3f, 0f), mine.transform.position);
			var grid = GameObject.Find("PopperController").GetComponent<popperController>().balls;
			Assert.Equal(mine.GetComponent<myPopperBall>().myType, (int)grid[3, 4, 0]);
			// A tap far to the left and a little above: the horizontal push is the full one, not more.
			play.Do("load Popper", "frames 2");
			mine = UnityEngine.Engine.SceneObjects.Single(go => go.GetComponent<myPopperBall>() != null);
			var at = Camera.main.WorldToScreenPoint(mine.transform.position);
			// The tap is placed relative to the ball's own screen point, 400 px to the left and 50
			// px up, so the push is measured from the ball.
			play.Do("touch ended " + (at.x - 400) + " " + (at.y + 50), "frames 1");
			Assert.Equal(-8f, mine.GetComponent<Rigidbody>().velocity.x, 3);
			Assert.Equal(1f, mine.GetComponent<Rigidbody>().velocity.y, 3);
		}

		[Fact]
		public void SkyJumpExitPaysItsRewardsAndRestartReloads()
		{
			var play = InScene("SkyJump");
			// coinsSumm is set directly to stand for coins collected in play.
			skyJumpController.thisScr.coinsSumm = 15;
			play.Do("click resultPanel/RestartBtn", "frames 1");
			Assert.Equal(0, skyJumpController.thisScr.coinsSumm);
			skyJumpController.thisScr.coinsSumm = 15;
			play.Do("click ExitBtn", "frames 1");
			// The exit pays the 15 (100 + 15 = 115) and returns to the Room scene.
			Assert.Equal(115, Play.Pet.kolMonet);
			Assert.Equal("Room", Application.loadedLevelName);
		}
	}
}
