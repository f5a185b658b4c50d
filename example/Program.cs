using System;
using UnityEngine;

// dotnet run --project example [--scene Game|Prototype|Constructor|Debug|Title] [--editor] [--edit] [--lang ru|en] [--platform NAME] [--seed N]
// then commands on standard input, one a line (see Commands and the README); end of input quits.
public static class Program
{
	public static int Main(string[] args)
	{
		string scene = "Game", lang = "en", platform = null;
		bool editor = false, edit = false;
		int? seed = null;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--scene": scene = args[++i]; break;
				case "--editor": editor = true; break;
				case "--edit": edit = true; break;
				case "--lang": lang = args[++i]; break;
				case "--platform": platform = args[++i]; break;
				case "--seed": seed = int.Parse(args[++i]); break;
				default:
					Console.Error.WriteLine("usage: [--scene Game|Prototype|Constructor|Debug|Title] [--editor] [--edit] [--lang ru|en] [--platform NAME] [--seed N]");
					return 2;
			}
		}

		Commands.Start(scene, editor, lang, platform, seed, edit);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Commands.Run(line, Console.Out)) return 0;
		}
		Commands.Run("quit", Console.Out);
		return 0;
	}
}
