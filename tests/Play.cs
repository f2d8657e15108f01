using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example program on a player-prefs file of the test's own, set up as a saved game would
/// have it, and runs its typed commands.
/// </summary>
static class Play
{
	static StringWriter output;
	static string file;

	public static int Today { get { return int.Parse(DateTime.Now.ToString("yyyyMMdd")); } }

	/// <summary>
	/// The clock in minutes, as the game saves FIRSTLOGIN.
	/// </summary>
	public static int Minutes(int ago)
	{
		return (int)(DateTime.Now.Ticks / 10000000 / 60) - ago;
	}

	/// <summary>
	/// A player past the tutorial who has had today's bonus; the first login was minutesAgo.
	/// </summary>
	public static string Played(int minutesAgo = 0)
	{
		return "FIRSTLOGIN=" + Minutes(minutesAgo) + " LASTLOGIN=" + Today + " ";
	}

	/// <summary>
	/// saved: KEY=VALUE pairs; MONNEY is kept as a string, the rest as ints.
	/// </summary>
	public static void Start(string saved = "", string size = "640x960")
	{
		file = Path.GetTempFileName();
		PlayerPrefs.Open(file);
		foreach (string pair in saved.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = pair.Split('=');
			if (kv[0] == "MONNEY")
				PlayerPrefs.SetString(kv[0], kv[1]);
			else
				PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
		}
		Restart(size);
	}

	/// <summary>
	/// Ends the program and starts it again on the same saved game.
	/// </summary>
	public static void Restart(string size = "640x960")
	{
		PlayerPrefs.Save();
		output = new StringWriter();
		Console.SetOut(output);
		string[] wh = size.Split('x');
		Host.Start(file, int.Parse(wh[0]), int.Parse(wh[1]));
	}

	/// <summary>
	/// A saved game started and taken from the title into play.
	/// </summary>
	public static void ToGame(string saved)
	{
		Start(saved);
		Do("click Button_PlayGame", "wait 1");
		Assert.True(Shown("Game02Stage"));
	}

	/// <summary>
	/// Runs the commands and returns what the program printed meanwhile.
	/// </summary>
	public static string Do(params string[] commands)
	{
		int mark = output.GetStringBuilder().Length;
		foreach (string command in commands)
			Host.Execute(command);
		return output.ToString().Substring(mark);
	}

	public static bool Shown(string path)
	{
		return GameObject.Find(path) != null;
	}

	public static T Get<T>(string path) where T : class
	{
		return GameObject.Find(path).GetComponent<T>();
	}

	public static string Text(string path)
	{
		return Get<UILabel>(path).text;
	}

	public static int Money { get { return int.Parse(Text("Score")); } }
}
