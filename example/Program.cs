// Starts the typed-command player on the scene named by the argument, Menu by default; PlayerPrefs
// are kept in playerprefs.txt in the working directory.
using System;
using StandIn;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Player.Run(args.Length > 0 ? string.Join(" ", args) : "Menu", Console.In, Console.Out, "playerprefs.txt");
	}
}
