using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: registers the two scenes with the engine stand-in, loads Loader, then runs the
/// player's commands from standard input until it ends or the game quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (Engine.running && (line = Console.ReadLine()) != null)
			Execute(line);
		if (Engine.running)
			Application.Quit();
	}

	public static void Start()
	{
		Engine.RegisterScene("Loader", LoaderScene.Build);
		Engine.RegisterScene("Game", GameScene.Build);
		Engine.Start("Loader");
	}

	/// <summary>One player command; each runs at least one frame, except a line that cannot be read.</summary>
	public static void Execute(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		float before = Time.time;
		try
		{
			switch (words[0])
			{
				case "wait":
					int frames = Math.Max(1, (int)Math.Round(Number(words[1]) / Engine.FrameTime));
					for (int i = 0; i < frames && Engine.running; i++)
						Engine.Frame();
					break;
				case "click":
					Click(line.Trim().Substring(6).Trim());
					break;
				case "press":
					Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
					Input.mouseDown = true;
					Engine.Frame();
					break;
				case "drag":
					Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
					Engine.Frame();
					break;
				case "release":
					Input.mouseUp = true;
					Engine.Frame();
					break;
				case "key":
					Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					Engine.Frame();
					break;
				case "look":
					Engine.Frame();
					Console.Write(TextRenderer.Look());
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
		}
		// A missing, unreadable or unknown argument: answered before any frame runs; the game's own faults still end it.
		catch (Exception e) when (Time.time == before && (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException))
		{
			Console.WriteLine("cannot read: " + line.Trim());
		}
	}

	/// <summary>Presses and releases the pointer on a button, as NGUI's camera sends it OnPress.</summary>
	static void Click(string name)
	{
		foreach (GameObject button in TextRenderer.Clickable())
		{
			if (button.name != name)
				continue;
			button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			Engine.Frame();
			button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			Engine.Frame();
			return;
		}
		Console.WriteLine("cannot click " + name + " now");
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
