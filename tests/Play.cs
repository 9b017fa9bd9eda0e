// Drives the game through the host, as a run does: a start on a fresh data folder, then commands.
using System;
using System.IO;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public class Play
	{
		public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		public Host Host;

		public Play(int seed = 1) { Host = new Host(Data, seed); }

		/// <summary>Quits and starts again on the same data folder.</summary>
		public void Restart(int seed = 1)
		{
			Host.Do("quit");
			Host = new Host(Data, seed);
		}

		/// <summary>Runs the command lines; fails on an engine-reported exception or a host error.</summary>
		public string Do(params string[] lines)
		{
			string output = string.Empty;
			foreach (var line in lines) output += Host.Do(line);
			Assert.DoesNotContain("error:", output);
			Assert.Empty(Engine.Errors);
			return output;
		}

		/// <summary>First start with the training closed, then the arrows to room n (1..4).</summary>
		public static Play InRoom(int n)
		{
			var play = new Play();
			play.Do("frames 2", "click TrainingPanel");
			for (int i = 1; i < n; i++) play.Do("click LeftRightBtnPanel/TopRight/RightBtn", "wait 1.1");
			return play;
		}

		public bool Shows(string what) { return Do("show").Contains(what); }

		public string Get(string path, string member) { return Do("get " + path + " " + member).Trim(); }
		public static playerProperties Pet { get { return playerProperties.myProp; } }
	}
}
