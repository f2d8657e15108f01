using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
	public const string PrefsFile = "playerprefs.txt";

	/// <summary>
	/// dotnet run --project example [WIDTHxHEIGHT], then commands on standard input.
	/// </summary>
	public static void Main(string[] args)
	{
		string[] size = (args.Length > 0 ? args[0] : "640x960").Split('x');
		Host.Start(PrefsFile, int.Parse(size[0]), int.Parse(size[1]));
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				lines.Add(line);
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();
		while (!Application.quitRequested && !lines.IsCompleted)
		{
			string line;
			if (lines.TryTake(out line))
			{
				Console.WriteLine("> " + line);
				if (!Host.Execute(line))
					break;
			}
			else
				Host.Frame();
		}
		PlayerPrefs.Save();
	}
}
