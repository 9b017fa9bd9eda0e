// The host: starts the game at scene 1 ("Room") and plays the engine's part, reading one command
// a line from standard input (see Host.Do for the commands).
using System;

namespace GameHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = null;
			int seed = 1;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
			}
			var host = new Host(data ?? System.IO.Path.Combine(Environment.CurrentDirectory, "data"), seed);
			string line;
			while (!host.Quit && (line = Console.ReadLine()) != null)
			{
				string output = host.Do(line);
				if (output.Length > 0) Console.Write(output);
			}
			return 0;
		}
	}
}
