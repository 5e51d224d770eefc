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

	/// <summary>From the start to the title screen.</summary>
	public string ToTitle()
	{
		return Run("wait 3.5");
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
