using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as a player does, with its saved data in a file of its own, and runs player
/// commands; what the program prints is kept.
/// </summary>
public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	public readonly string prefs;

	public Play(string prefs = null)
	{
		this.prefs = prefs ?? Path.GetTempFileName();
		PlayerPrefs.path = this.prefs;
		// A new run of the program starts without a player id, until the saved data is loaded.
		Metrics.playerId = "";
		Console.SetOut(output);
		Program.Start();
	}

	/// <summary>Runs the commands; returns what they printed.</summary>
	public string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands)
			Program.Execute(command);
		return output.ToString().Substring(from);
	}

	/// <summary>Clicks each button in turn, giving each a second to act; returns what a player sees then.</summary>
	public string Click(params string[] buttons)
	{
		foreach (string button in buttons)
			Run("click " + button, "wait 1");
		return Run("look");
	}

	/// <summary>From the start to the title screen.</summary>
	public string ToTitle()
	{
		return Run("wait 3.5");
	}

	/// <summary>A new player at the title screen.</summary>
	public static Play Title()
	{
		Play play = new Play();
		play.ToTitle();
		return play;
	}

	/// <summary>A new player's way from the start to level 1 being played.</summary>
	public static Play Level1()
	{
		Play play = Title();
		play.Click("ButtonPlay", "ButtonEditBack", "IconLevel1", "ButtonHelpBack");
		return play;
	}

	public string Output
	{
		get { return output.ToString(); }
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}
}

/// <summary>Plays a level as a player would, reading where the objects fall.</summary>
public static class Player
{
	/// <summary>Screen pixel x of a world x for the main camera.</summary>
	public static int ScreenX(float x)
	{
		return (int)Camera.main.WorldToScreenPoint(new Vector3(x, 0f)).x;
	}

	/// <summary>
	/// Stands under the lowest falling bag (or hazard, with hazards), away from the other kind; with
	/// carry bags goes to the unload area and taps until they are piled. Stops after the seconds, or
	/// when until() holds.
	/// </summary>
	public static void Steer(Play play, float seconds, int carry, Func<bool> until, bool hazards = false)
	{
		play.Run("press " + ScreenX(0f) + " 200");
		for (int frame = 0; frame < seconds * 30 && Engine.running && !until(); frame++)
		{
			Penguin penguin = Gameplay.instance.penguin;
			if (penguin.GetBagCount() >= carry || (penguin.inUnloadArea && penguin.HasBags()))
			{
				play.Run("drag 20 200", "release", "press 20 200");
				continue;
			}
			float target = penguin.transform.position.x;
			float lowest = float.MaxValue;
			ThrowObject[] thrown = UnityEngine.Object.FindObjectsOfType<ThrowObject>();
			foreach (ThrowObject one in thrown)
			{
				Vector3 at = one.transform.position;
				if ((one.kind != ThrowObject.Kind.BeanBag) == hazards && at.y < lowest && at.y > -2.9f)
				{
					lowest = at.y;
					target = at.x;
				}
			}
			foreach (ThrowObject one in thrown)
			{
				Vector3 at = one.transform.position;
				if ((one.kind != ThrowObject.Kind.BeanBag) != hazards && at.y < 2f && Math.Abs(at.x - target) < 2f)
					target = at.x > 0f ? at.x - 3f : at.x + 3f;
			}
			play.Run("drag " + ScreenX(target) + " 200");
		}
		play.Run("release");
	}
}
