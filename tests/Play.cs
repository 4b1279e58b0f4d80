// Each test starts the program fresh: empty scene, stored preferences and database, the example's scenes registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

	protected string[] lines() => printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);

	protected static string text(string label) => GameObject.Find(label).GetComponent<UILabel>().text;

	/// <summary>
	/// The texts of a scoreboard list's labels, UI_LIST1 to UI_LISTcount.
	/// </summary>
	protected static string[] labels(string list, int count) => Enumerable.Range(1, count).Select(i => text("UI_" + list + i)).ToArray();

	protected static DataSnapshot read(string url)
	{
		DataSnapshot snapshot = null;
		IFirebase node = Firebase.CreateNew(url);
		EventHandler<ChangedEventArgs> heard = (sender, e) => snapshot = e.DataSnapshot;
		node.ValueUpdated += heard;
		node.ValueUpdated -= heard;
		return snapshot;
	}

	/// <summary>
	/// Stores a node's best and recent lists as the scripts write them: strings under best/1..5 and current/1..5.
	/// </summary>
	protected static void store(string node, int[] best, int[] current)
	{
		Func<int[], Dictionary<string, object>> list = scores => scores.Select((score, i) => (i, score)).ToDictionary(e => "" + (e.i + 1), e => (object)("" + e.score));
		Firebase.CreateNew(db + node).SetValue(new Dictionary<string, object> { ["best"] = list(best), ["current"] = list(current) });
	}

	protected static string[] list(DataSnapshot node, string name) => new[] { "1", "2", "3", "4", "5" }.Select(i => node.Child(name).Child(i).StringValue).ToArray();

	/// <summary>
	/// Launches the menu and starts a round, which then has had its first frame.
	/// </summary>
	protected static void start_round()
	{
		Engine.load("Main");
		run("tap Start_Button", "wait 0.04");
	}

	/// <summary>
	/// Runs frames until a live object has that name.
	/// </summary>
	protected static GameObject wait_for(string name)
	{
		for (int n = 0; GameObject.Find(name) == null && n < 5000; n++) Engine.frame();
		return Assert.IsType<GameObject>(GameObject.Find(name));
	}

	/// <summary>
	/// Three missiles kill the first bubble's enemy part, and the player takes the item it leaves: 30 points.
	/// </summary>
	protected static void kill_bubble()
	{
		wait_for("Enemy_item");
		run("wait 0.02", "tap Left_key");
		for (int i = 0; i < 3; i++)
		{
			wait_for("Cat_Missile(Clone)");
			run("hit Cat_Missile(Clone) Enemy_item");
		}
		run("enter Player Item");
	}

	/// <summary>
	/// A round in which the player earns 60 points, then touches a bubble's enemy part.
	/// </summary>
	protected static void die_at_60()
	{
		start_round();
		kill_bubble();
		kill_bubble();
		Assert.Equal(60, GameManager.Score);
		wait_for("Enemy_item");
		run("hit Player Enemy_item");
	}
}
