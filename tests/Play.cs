// Each test starts the program fresh: empty scene, stored preferences and database, the example's scenes registered.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected const string db = "https://scores-db.example/g002_air_fighter/";
	protected readonly StringWriter printed = new StringWriter();

	protected Play()
	{
		Engine.reset();
		PlayerPrefs.DeleteAll();
		Firebase.reset();
		Host.register_scenes();
		Console.SetOut(printed);
		Console.SetError(TextWriter.Null);
	}

	protected static void run(params string[] commands)
	{
		foreach (string command in commands) Host.run(command);
	}

	protected static string text(string label) => GameObject.Find(label).GetComponent<UILabel>().text;

	protected static DataSnapshot read(string url)
	{
		DataSnapshot snapshot = null;
		IFirebase node = Firebase.CreateNew(url);
		EventHandler<ChangedEventArgs> heard = (sender, e) => snapshot = e.DataSnapshot;
		node.ValueUpdated += heard;
		node.ValueUpdated -= heard;
		return snapshot;
	}
}
