using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Does the host's part: opens the player prefs, builds the scene, runs frames in real time and
/// carries out the typed commands.
/// </summary>
public static class Host
{
	static readonly Stopwatch clock = Stopwatch.StartNew();
	static double lastFrame;

	public static void Start(string prefsFile, int width, int height)
	{
		Screen.width = width;
		Screen.height = height;
		PlayerPrefs.Open(prefsFile);
		Scene.Build();
		lastFrame = clock.Elapsed.TotalSeconds;
		Frame();
	}

	/// <summary>
	/// One frame, about a sixtieth of a second after the last.
	/// </summary>
	public static void Frame()
	{
		double wait = lastFrame + 1.0 / 60 - clock.Elapsed.TotalSeconds;
		if (wait > 0)
			Thread.Sleep(TimeSpan.FromSeconds(wait));
		double now = clock.Elapsed.TotalSeconds;
		Engine.Frame((float)(now - lastFrame));
		lastFrame = now;
	}

	public static void Run(double seconds)
	{
		double end = clock.Elapsed.TotalSeconds + seconds;
		while (clock.Elapsed.TotalSeconds < end && !Application.quitRequested)
			Frame();
	}

	/// <summary>
	/// Carries out one command; false when the program should end.
	/// </summary>
	public static bool Execute(string line)
	{
		string[] word = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
			return true;
		GameObject target = word.Length > 1 ? GameObject.Find(word[1]) : null;
		if ((word[0] == "click" || word[0] == "pull" || word[0] == "send") && target == null)
		{
			Console.WriteLine("no active object " + (word.Length > 1 ? word[1] : ""));
			return true;
		}
		if ((word[0] == "pull" || word[0] == "send") && word.Length < 3)
			word[0] = "help";
		switch (word[0])
		{
			case "click":
				target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				break;
			case "pull":
				float dy = float.Parse(word[2], CultureInfo.InvariantCulture);
				target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				for (int i = 0; i < 10; i++)
					target.SendMessage("OnDrag", new Vector2(0f, dy / 10), SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				break;
			case "key":
				KeyCode key;
				if (word.Length > 1 && Enum.TryParse(word[1], true, out key))
					UnityEngine.Input.Press(key);
				break;
			case "pause":
			case "resume":
				Engine.Pause(word[0] == "pause");
				break;
			case "send":
				target.SendMessage(word[2].Split(' ')[0], word[2].Contains(' ') ? word[2].Substring(word[2].IndexOf(' ') + 1) : null);
				break;
			case "wait":
				Run(double.Parse(word[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Console.Write(Show(word.Length > 1 ? line.Trim().Substring(4).Trim() : null));
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: click NAME, pull NAME DY, key escape, pause, resume, send NAME METHOD [TEXT], wait SECONDS, show [NAME], quit");
				break;
		}
		Frame();
		return !Application.quitRequested;
	}

	/// <summary>
	/// The renderer's stand-in: active objects as an indented tree with what they show.
	/// </summary>
	public static string Show(string name)
	{
		StringBuilder text = new StringBuilder();
		if (name != null)
		{
			GameObject go = GameObject.Find(name);
			if (go != null)
				Show(go.transform, 0, text);
		}
		else
			foreach (GameObject root in Engine.Roots)
				if (root.activeSelf)
					Show(root.transform, 0, text);
		return text.ToString();
	}

	static void Show(Transform t, int depth, StringBuilder text)
	{
		text.Append(' ', depth * 2).Append(t.name);
		UIRoot root = t.GetComponent<UIRoot>();
		if (root != null)
			text.Append(" height ").Append(root.manualHeight);
		UILabel label = t.GetComponent<UILabel>();
		if (label != null)
			text.Append(" \"").Append(label.text).Append('"');
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null && sprite.spriteName != null)
			text.Append(" [").Append(sprite.spriteName).Append(']');
		UI2DSprite sprite2D = t.GetComponent<UI2DSprite>();
		if (sprite2D != null && sprite2D.sprite2D != null)
			text.Append(" [").Append(sprite2D.sprite2D.name).Append(']');
		UITexture texture = t.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture != null)
			text.Append(" [").Append(texture.mainTexture.name).Append(']');
		UIWidget widget = t.GetComponent<UIWidget>();
		if (widget != null && widget.color.r < 1f)
			text.Append(" grey");
		if (widget != null && widget.alpha < 1f)
			text.Append(" alpha ").Append(widget.alpha.ToString("0.00", CultureInfo.InvariantCulture));
		ParticleSystem particles = t.GetComponent<ParticleSystem>();
		if (particles != null)
			text.Append(particles.isPlaying ? " (particles playing)" : " (particles stopped)");
		text.AppendLine();
		foreach (Transform child in t)
			if (child.gameObject.activeSelf)
				Show(child, depth + 1, text);
	}
}
