using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a new engine, with the console's lines in log.
/// </summary>
public class Clean
{
	protected StringWriter log = new StringWriter ();

	public Clean ()
	{
		Engine.Reset ();
		Console.SetOut (log);
	}

	protected int Lines (string text)
	{
		return log.ToString ().Split (text).Length - 1;
	}
}
