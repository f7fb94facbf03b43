// Starts the game: loads scene 0, then runs typed commands, one a line, from standard input.
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int width = 800, height = 480;
			string prefs = "playerprefs.txt";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--screen") { string[] s = args[i + 1].Split('x'); width = int.Parse(s[0]); height = int.Parse(s[1]); }
				else if (args[i] == "--prefs") prefs = args[i + 1];
			}
			GameHost host = new GameHost(width, height, prefs);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				try { if (!host.Run(line)) return; }
				catch (Exception e) { Console.WriteLine("error " + e); }
			}
			PlayerPrefs.Save();
		}
	}
}
