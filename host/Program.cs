// The start command: runs a script of host commands (a file, or standard input) against the game.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		TextReader input;
		if (args.Length > 0)
		{
			if (!File.Exists(args[0]))
			{
				Console.Error.WriteLine("no such script: " + args[0]);
				return 1;
			}
			input = new StreamReader(args[0]);
		}
		else
		{
			input = Console.In;
		}
		GameHost host = GameHost.Start();
		string line;
		while (!host.Quit && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line);
			string output = host.Run(line);
			if (output.Length > 0)
			{
				Console.WriteLine(output);
			}
		}
		if (host.Quit)
		{
			Console.WriteLine("game quit");
		}
		return 0;
	}
}
