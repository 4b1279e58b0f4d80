// The host's part: the scenes "Main" and "Game" built in code as the editor wires them, and the commands that run frames and deliver input and collisions.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Holds the click table that the scene builders fill when Engine.load runs them and that tap
/// reads. Run turns each input line into a frame run, a key press or a SendMessage on scene
/// objects.
/// </summary>
public static class Host
{
	// each button's press, as the scene wires it: the component and its method
	static readonly Dictionary<string, (Component target, string method)> clicks = new Dictionary<string, (Component, string)>();

	/// <summary>
	/// Must run before Engine.load("Main"), because load looks the builder up by name in
	/// Engine.scenes.
	/// </summary>
	public static void register_scenes()
	{
		Engine.scenes["Main"] = build_main;
		Engine.scenes["Game"] = build_game;
	}

	/// <summary>
	/// wait S, tap BUTTON, key escape, hit A B, enter A B, show.
	/// </summary>
	public static void run(string line)
	{
		// Splitting with RemoveEmptyEntries and rejoining with single spaces lets "key   escape"
		// match "key escape". A blank line gives no words and is ignored.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = string.Join(" ", words);
		if (words.Length == 0) return;
		// The number is parsed with the invariant culture, so "0.1" means a tenth of a second in
		// any locale, and Engine.run turns it into 5 frames of 0.02 s. A word that does not parse
		// falls through to "unknown command".
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.run(seconds);
		else if (words[0] == "tap" && words.Length == 2) tap(words[1]);
		else if (command == "key escape") Engine.press(KeyCode.Escape);
		else if (words[0] == "hit" && words.Length == 3) touch(words[1], words[2], o => new Collision2D(o), "OnCollisionEnter2D");
		else if (words[0] == "enter" && words.Length == 3) touch(words[1], words[2], o => new Collider2D(o), "OnTriggerEnter2D");
		else if (command == "show") show();
		else Console.WriteLine("unknown command: " + command);
	}

	static void tap(string name)
	{
		// Engine.find also returns inactive objects, so a hidden button is reported as not active
		// rather than as missing.
		GameObject button = Engine.find(name);
		// The press goes by SendMessage to every component on the target's object that has a
		// method of that name.
		if (button == null || !clicks.TryGetValue(name, out var click)) Console.WriteLine("no button named " + name);
		else if (!button.activeInHierarchy) Console.WriteLine(name + " is not active: not pressed");
		else click.target.gameObject.SendMessage(click.method);
	}

	// each of the two gets the message with the other
	static void touch(string a, string b, Func<GameObject, object> other, string message)
	{
		// GameObject.Find sees only active, undestroyed objects, so touching a hidden object
		// reports it as missing, unlike tap.
		GameObject first = GameObject.Find(a), second = GameObject.Find(b);
		if (first == null || second == null) Console.WriteLine("no live object named " + (first == null ? a : b));
		else
		{
			// The factory wraps the other object for each side: "hit" hands each a Collision2D and
			// "enter" a Collider2D, each holding the other's GameObject.
			first.SendMessage(message, other(second));
			second.SendMessage(message, other(first));
		}
	}

	/// <summary>
	/// Prints, in this order, each live label's text (or "hidden" when disabled), then the
	/// visibility of Main_Button and Score_window, then every live object's position with its
	/// animator's true flags.
	/// </summary>
	static void show()
	{
		foreach (GameObject go in Engine.live())
		{
			var label = go.GetComponent<UILabel>();
			if (label != null) Console.WriteLine(go.name + ": " + (label.enabled ? label.text : "hidden"));
		}
		GameObject main_button = Engine.find("Main_Button");
		// Main_Button counts as shown by activeInHierarchy, while Score_window below counts as
		// shown by its sprite's enabled flag.
		if (main_button != null) Console.WriteLine("Main_Button " + (main_button.activeInHierarchy ? "shown" : "hidden"));
		UISprite window = Engine.find("Score_window")?.GetComponent<UISprite>();
		if (window != null) Console.WriteLine("Score_window " + (window.enabled ? "shown" : "hidden"));
		foreach (GameObject go in Engine.live())
		{
			var animator = go.GetComponent<Animator>();
			// With no true flags this is a lone space, which TrimEnd removes so the line ends at
			// the position.
			string flags = animator == null ? "" : " " + string.Join(" ", animator.true_flags);
			Console.WriteLine(go.name + " " + go.transform.position + flags.TrimEnd());
		}
	}

	static void build_main()
	{
		var main = add<Main>("Main");
		// The my_ lists get 3 labels and the whole_ lists 5, for example UI_my_score_best_1 to 3
		// and UI_whole_score_current_1 to 5: 16 fields in all.
		foreach (string list in new[] { "my_score_best_", "my_score_current_", "whole_score_best_", "whole_score_current_" })
			for (int i = 1; i <= (list.StartsWith("my") ? 3 : 5); i++) wire(main, "UI_" + list + i);
		wire(main, "Start_Button");
		clicks["Start_Button"] = (main, "load_play_scene");
	}

	static void build_game()
	{
		var manager = add<GameManager>("GameManager");
		wire(manager, "Bar_score");
		wire(manager, "Main_Button");
		clicks["Main_Button"] = (manager, "finish_scene");
		// Prefabs are taken out of the scene so frames skip them, and the game copies them with
		// Instantiate.
		manager.Enemy_Bubble_Item = bubble();
		manager.Enemy_Bullet = Engine.prefab(add<Enemy_missile>("Enemy_Bullet").gameObject);
		manager.Enemy_Boss = boss();

		var player = add<Airplane>("Player", 0, -2);
		player.gameObject.AddComponent<Animator>();
		// The parent is set before the position, so (0, -1.7) is a world position, which puts it
		// 0.3 above the player at (0, -2).
		player.MissilePosition = place("MissilePosition", 0, -1.7f, player.transform).transform;
		wire(player, "Left_key");
		wire(player, "Right_key");
		wire(player, "Game_end_score");
		wire(player, "Score_window");
		// Shares the manager's button object instead of wiring a second object of the same name.
		player.Main_Button = manager.Main_Button;
		clicks["Left_key"] = (player, "Left_key_touch");
		clicks["Right_key"] = (player, "Right_key_touch");
		var missile = add<Missile>("Cat_Missile");
		missile.gameObject.AddComponent<Missile_life>();
		player.Cat_Missile = Engine.prefab(missile.gameObject);

		place("Under_wall", 0, -3);
		add<Destroy_object>("Bound");
	}

	// the enemy part, and beside it the item it leaves
	static GameObject bubble()
	{
		var root = add<Enemy>("Enemy_Bubble_Item").gameObject;
		var enemy = add<Enemy_hp>("Enemy_item", 0, 0, root.transform);
		enemy.gameObject.AddComponent<Animator>();
		// item_1 points at its sibling under the same root, and Instantiate remaps it to the
		// copy's sibling.
		enemy.item_1 = add<enemy_item>("Item", 0, 0, root.transform).gameObject;
		return Engine.prefab(root);
	}

	static GameObject boss()
	{
		var root = add<Boss_speed>("Enemy_Boss").gameObject;
		var cat = add<Boss_hp>("cat_boss", 0, 0, root.transform).gameObject;
		cat.AddComponent<Animator>();
		var gun = cat.AddComponent<Enenmy_boss>();
		gun.Enemy_MissilePosition = place("Enemy_MissilePosition", 0, -0.3f, cat.transform).transform;
		gun.temp_missile = Engine.prefab(add<Enemy_missile>("Boss_missile").gameObject);
		return Engine.prefab(root);
	}

	/// <summary>
	/// The object joins Engine.objects in its constructor, active, and x and y are world
	/// coordinates because the parent is set first.
	/// </summary>
	static GameObject place(string name, float x = 0, float y = 0, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y);
		return go;
	}

	static T add<T>(string name, float x = 0, float y = 0, Transform parent = null) where T : Component, new() =>
		place(name, x, y, parent).AddComponent<T>();

	// the owner's field of that name gets a new object of the same name with a component of the field's type
	static void wire(Component owner, string field)
	{
		// GetField with no binding flags finds only public fields, so the owner must declare a
		// public field of exactly this name. The new object is named after the field and gets a
		// component of the field's type.
		var f = owner.GetType().GetField(field);
		f.SetValue(owner, place(field).AddComponent(f.FieldType));
	}
}
