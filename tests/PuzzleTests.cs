using System;
using System.Linq;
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

		[Fact]
		public void TimeOutEndsThePuzzleAndRestartReloadsIt()
		{
			var play = Settled(3);
			play.Do("wait 60");
			Assert.Equal("Time is up!", GameObject.Find("labResult").GetComponent<UILabel>().text);
			Assert.True(play.Shows("panel resultPanel 1"));
			play.Do("click resultPanel/RestartBtn", "frames 2");
			Assert.False(play.Shows("resultPanel"));
			Assert.Equal(36, GameObject.FindGameObjectsWithTag("tagBall").Length);
		}
	}
}
