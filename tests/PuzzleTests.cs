using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PuzzleTests
	{
		/// <summary>The 6x6 board as the balls lie: [row, column] = ball type, rows from the bottom.</summary>
		static GameObject[,] Board()
		{
			var board = new GameObject[6, 6];
			foreach (var ball in GameObject.FindGameObjectsWithTag("tagBall"))
			{
				int r = Mathf.RoundToInt(ball.transform.position.y + 2.5f), c = Mathf.RoundToInt(ball.transform.position.x + 2.5f);
				if (r >= 0 && r < 6 && c >= 0 && c < 6) board[r, c] = ball;
			}
			return board;
		}

		static int Type(GameObject ball) { return ball.name[4] - '0'; }

		/// <summary>A row and a slide to the right that make three in a line (one that holds the ball
		/// through, if given), and the board as the slide leaves it.</summary>
		static (int row, int by, GameObject[,] after) FindSlide(GameObject[,] board, GameObject through = null)
		{
			for (int r = 0; r < 6; r++)
				for (int k = 1; k < 6; k++)
				{
					var m = (GameObject[,])board.Clone();
					for (int j = 0; j < 6; j++) m[r, (j + k) % 6] = board[r, j];
					for (int i = 0; i < 6; i++)
						for (int j = 0; j < 4; j++)
							foreach (var line in new[] { new[] { m[i, j], m[i, j + 1], m[i, j + 2] }, new[] { m[j, i], m[j + 1, i], m[j + 2, i] } })
								if (Type(line[0]) == Type(line[1]) && Type(line[0]) == Type(line[2]) && (through == null || line.Contains(through)))
									return (r, k, m);
				}
			return (-1, 0, null);
		}

		static void Slide(Play play, GameObject[,] board, int row, int by, string then)
		{
			var start = Camera.main.WorldToScreenPoint(board[row, 0].transform.position);
			play.Do("touch began " + start.x + " " + start.y, "frames 1",
				"touch moved " + (start.x + by * 76.8f) + " " + start.y, "touch ended " + (start.x + by * 76.8f) + " " + start.y, then);
		}

		static Play Settled(int seed)
		{
			var play = new Play(seed);
			play.Do("frames 2", "click TrainingPanel", "load PuzzleScene", "frames 2");
			for (int i = 0; i < 500 && GameController.thisScr.isMove; i++) play.Do("frames 1");
			Assert.False(GameController.thisScr.isMove);
			return play;
		}

		[Fact]
		public void SlideThatMakesALineClearsItAndReachingLevelScoreWinsTheLevel()
		{
			var play = Settled(3);
			var board = Board();
			var (row, by, _) = FindSlide(board);
			Assert.True(row >= 0);
			float before = GameController.thisScr.score;
			GameController.thisScr.levelScore = before + 1;
			Slide(play, board, row, by, "wait 1");
			Assert.True(GameController.thisScr.score > before);
			GameController.thisScr.levelScore = 100;
			play.Do("wait 4");
			Assert.Equal(1, GameController.thisScr.puzzleLevel);
			// The won level's reward is paid at the next level's time-out, and not again on exit.
			play.Do("wait 50");
			Assert.True(play.Shows("label resultPanel/labYourRew: Your reward: 20 coins"));
			Assert.Equal(120, Play.Pet.kolMonet);
			play.Do("click ExitBtn", "frames 1");
			Assert.Equal(120, Play.Pet.kolMonet);
		}

		[Fact]
		public void BonusBallComesByTheTimerAndInALineClearsItsNeighbours()
		{
			var play = Settled(2);
			var board = Board();
			Assert.DoesNotContain(board.Cast<GameObject>(), b => b.GetComponent<Properties>().bonus);
			play.Do("wait 20");
			var bonus = board.Cast<GameObject>().Single(b => b.GetComponent<Properties>().bonus);
			var (row, by, after) = FindSlide(board, bonus);
			Assert.True(row >= 0);
			float before = GameController.thisScr.score;
			int at = Array.IndexOf(after.Cast<GameObject>().ToArray(), bonus), r = at / 6, c = at % 6;
			Slide(play, board, row, by, "wait 0.5");
			// A line clears its own colour only; the bonus takes the balls round it, whatever their colour.
			for (int i = Math.Max(r - 1, 0); i <= Math.Min(r + 1, 5); i++)
				for (int j = Math.Max(c - 1, 0); j <= Math.Min(c + 1, 5); j++)
					Assert.True(after[i, j] == null);
			// Scored as one group of at least nine balls.
			Assert.True(GameController.thisScr.score >= before + 40);
		}

		[Fact]
		public void BonusBallInTheSecondLineClearsItsNeighboursToo()
		{
			var play = Settled(3);
			var board = Board();
			var bonus = board.Cast<GameObject>().Single(b => b.GetComponent<Properties>().myTag == (int)Cells()[3, 2, 1]);
			bonus.GetComponent<Properties>().bonus = true;
			// The first line found is in row 0, the second (with the bonus) in row 3.
			ScanSettled(play, (i, j) => (i == 0 && j < 3) || (i == 3 && j >= 1 && j <= 3) ? 6 : NoneAlike(i, j));
			play.Do("wait 0.5");
			foreach (var (r, c) in new[] { (2, 1), (2, 3), (4, 1), (4, 3) }) Assert.True(board[r, c] == null);
			Assert.True(board[1, 1] != null);
		}

		[Fact]
		public void SlideOfLessThanHalfACellGoesBack()
		{
			var play = Settled(3);
			var ball = Board()[2, 2];
			var start = Camera.main.WorldToScreenPoint(ball.transform.position);
			float score = GameController.thisScr.score;
			play.Do("touch began " + start.x + " " + start.y, "frames 1", "touch moved " + (start.x + 30) + " " + start.y, "frames 1");
			Assert.True(ball.transform.position.x > start.x / 76.8f - 6.6f);
			play.Do("touch ended " + (start.x + 30) + " " + start.y, "wait 1");
			Assert.Equal(score, GameController.thisScr.score);
			Assert.Equal(-0.5f, ball.transform.position.x, 3);
			Assert.False(GameController.thisScr.isMove);
		}

		/// <summary>The game's board: type, tag, fall offset and group of each cell.</summary>
		static float[,,] Cells()
		{
			return (float[,,])typeof(GameController).GetField("newStarArr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameController.thisScr);
		}

		/// <summary>Puts the types of the game's board.</summary>
		static void Types(Func<int, int, int> type)
		{
			var cells = Cells();
			for (int i = 0; i < 6; i++)
				for (int j = 0; j < 6; j++) cells[i, j, 0] = type(i, j);
		}

		/// <summary>No two alike side by side, or one apart, in any row or column.</summary>
		static int NoneAlike(int i, int j) { return (3 * i + j) % 7; }

		/// <summary>Puts the board's types and lets the game look for a move left.</summary>
		static string ScanSettled(Play play, Func<int, int, int> type)
		{
			Types(type);
			GameController.thisScr.Invoke("scanArrayAndResult", 0f);
			play.Do("frames 1");
			return GameObject.Find("labResult").GetComponent<UILabel>().text;
		}

		[Fact]
		public void APairAtTheEndIsAMoveAndNoMoveLeftEndsTheGame()
		{
			var play = Settled(3);
			// A pair at the row's end (or the column's top) whose colour stands only in the line before it.
			Assert.NotEqual("No more moves", ScanSettled(play, (i, j) => i == 0 && j >= 4 ? 5 : NoneAlike(i, j)));
			Assert.NotEqual("No more moves", ScanSettled(play, (i, j) => j == 0 && i >= 4 ? 5 : NoneAlike(j, i)));
			Assert.Equal("No more moves", ScanSettled(play, NoneAlike));
			Assert.True(play.Shows("panel resultPanel 1"));
		}

		[Fact]
		public void TimeOutEndsThePuzzleAndRestartReloadsIt()
		{
			var play = Settled(3);
			// The time runs out while the cleared balls fall: no rescan follows, so a board that is
			// left with no move brings no second ending.
			var board = Board();
			var (row, by, _) = FindSlide(board);
			GameController.thisScr.myTime = GameController.thisScr.gameTime[0] - 0.1;
			Slide(play, board, row, by, "frames 10");
			Types(NoneAlike);
			play.Do("wait 2");
			Assert.Equal("Time is up!", GameObject.Find("labResult").GetComponent<UILabel>().text);
			Assert.True(play.Shows("panel resultPanel 1"));
			play.Do("click resultPanel/RestartBtn", "frames 2");
			Assert.False(play.Shows("resultPanel"));
			Assert.Equal(36, GameObject.FindGameObjectsWithTag("tagBall").Length);
		}
	}
}
