using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each from a fresh world.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// A fresh world from the start (the host program), with its printed lines kept.
public abstract class World : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter ();

	protected World ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", null);
		Console.SetOut (output);
		Program.Start ();
	}

	public void Dispose () { Console.SetOut (console); }

	protected static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Program.Execute (line);
	}

	protected static string Text (string name) { return GameObject.Find (name).GetComponent<GUIText> ().text; }

	// The output since the last call.
	protected string Printed ()
	{
		string text = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return text;
	}
}
