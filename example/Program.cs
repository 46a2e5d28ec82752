/*
 * Console entry point: starts the game server unless TANKGAME_SERVER is set and registers the
 * scenes. It then runs each line from the file argument, or from standard input, through Commands
 * until quit or end of input. --real sets Real, and any other argument is the file, with the last
 * one winning.
 */
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static bool Real;

	public static int Main(string[] args)
	{
		string file = null;
		foreach (string a in args)
		{
			if (a == "--real")
				Real = true;
			else
				file = a;
		}
		if (Environment.GetEnvironmentVariable("TANKGAME_SERVER") == null)
			GameServer.Start();
		Scenes.RegisterAll();
		Console.WriteLine("tank game start (" + (Real ? "Real" : "Mini") + "), type commands; an unknown one shows the list");
		Console.Write(Commands.Begin());
		TextReader input = file != null ? File.OpenText(file) : Console.In;
		string line;
		while (!Commands.quit && (line = input.ReadLine()) != null)
			Console.Write(Commands.Run(line));
		GameServer.Stop();
		return 0;
	}
}
