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

		/// <summary>A cell of a line of three, or (-1, -1).</summary>
		static (int r, int c) Line(int[,] t)
		{
			for (int i = 0; i < 6; i++)
				for (int j = 0; j < 4; j++)
				{
					if (t[i, j] == t[i, j + 1] && t[i, j] == t[i, j + 2]) return (i, j);
					if (t[j, i] == t[j + 1, i] && t[j, i] == t[j + 2, i]) return (j, i);
				}
			return (-1, -1);
		}

		/// <summary>A row and a slide to the right that make three in a line, and the ball that lands on that line.</summary>
		static (int row, int by, GameObject inLine) FindSlide(GameObject[,] board)
		{
			for (int r = 0; r < 6; r++)
				for (int k = 1; k < 6; k++)
				{
					var t = new int[6, 6];
					for (int i = 0; i < 6; i++)
						for (int j = 0; j < 6; j++) t[i, j] = Type(board[i, j]);
					for (int j = 0; j < 6; j++) t[r, (j + k) % 6] = Type(board[r, j]);
					var (lr, lc) = Line(t);
					if (lr >= 0) return (r, k, lr == r ? board[r, (lc - k + 6) % 6] : board[lr, lc]);
				}
			return (-1, 0, null);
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
			var start = Camera.main.WorldToScreenPoint(board[row, 0].transform.position);
			play.Do("touch began " + start.x + " " + start.y, "frames 1",
				"touch moved " + (start.x + by * 76.8f) + " " + start.y, "touch ended " + (start.x + by * 76.8f) + " " + start.y, "wait 1");
			Assert.True(GameController.thisScr.score > before);
			play.Do("wait 4");
			Assert.Equal(1, GameController.thisScr.puzzleLevel);
			play.Do("click ExitBtn", "frames 1");
			Assert.Equal(120, Play.Pet.kolMonet);
		}

		[Fact]
		public void BonusBallInALineClearsItsNeighboursToo()
		{
			var play = Settled(3);
			var board = Board();
			var (row, by, bonus) = FindSlide(board);
			bonus.GetComponent<Properties>().bonus = true;
			var start = Camera.main.WorldToScreenPoint(board[row, 0].transform.position);
			play.Do("touch began " + start.x + " " + start.y, "frames 1",
				"touch moved " + (start.x + by * 76.8f) + " " + start.y, "touch ended " + (start.x + by * 76.8f) + " " + start.y, "wait 0.5");
			// A line clears its own colour only; the bonus takes the balls round it, whatever their colour.
			Assert.Contains(board.Cast<GameObject>(), b => b == null && b.name[4] != bonus.name[4]);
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
