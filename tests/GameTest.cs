using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads scene 0 as the example does, with its own data folder, and removes BackDoor's object
/// before the first frame.
/// </summary>
public abstract class GameTest
{
	#region Helpers

	protected UiManager ui;
	protected string dataPath = Directory.CreateTempSubdirectory().FullName;

	protected GameTest()
	{
		Application.persistentDataPath = dataPath;
		Program.RegisterScenes();
		Engine.Load(0);
		Object.Destroy(Find<BackDoor>().gameObject);
		Engine.Frame();
		ui = Find<UiManager>();
	}

	protected static T Find<T>() where T : Object
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}

	protected static void Run(float seconds)
	{
		for (int frame = 0; frame < Math.Round(seconds * 60); frame++) { Engine.Frame(); }
	}

	// A tap, then a frame
	protected static void Tap(Button button)
	{
		button.onClick.Invoke();
		Engine.Frame();
	}

	// What the console shows while the action runs
	protected static string Logged(Action action)
	{
		TextWriter output = Console.Out, error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Console.SetError(log);
		try { action(); }
		finally { Console.SetOut(output); Console.SetError(error); }
		return log.ToString();
	}

	// The player's data as saved
	protected PlayerData Saved()
	{
		return JsonConvert.DeserializeObject<PlayerData>(File.ReadAllText(Path.Combine(dataPath, "PlayerData.json")));
	}

	#endregion
}
