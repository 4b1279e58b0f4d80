// Stand-in for the score database client (not the real service): one in-memory tree per process, keyed by the whole URL, host included.
using System;
using System.Collections.Generic;
using System.Linq;

public interface IFirebase
{
	IFirebase Child(string name);
	IFirebase Push();
	string Key { get; }
	void SetValue(string value);
	void SetValue(IDictionary<string, object> value);
	event EventHandler<ChangedEventArgs> ValueUpdated;
}

public class Firebase : IFirebase
{
	// every stored value under the URL of its node
	static readonly Dictionary<string, string> tree = new Dictionary<string, string>();
	static readonly List<(Firebase node, EventHandler<ChangedEventArgs> handler)> listeners = new List<(Firebase, EventHandler<ChangedEventArgs>)>();

	readonly string url;

	Firebase(string url) { this.url = url.TrimEnd('/'); }

	public static IFirebase CreateNew(string url) => new Firebase(url);

	public IFirebase Child(string name) => new Firebase(url + "/" + name);

	/// <summary>
	/// A new unique key under this node.
	/// </summary>
	public IFirebase Push() => Child("-" + Guid.NewGuid().ToString("N"));

	public string Key => url.Substring(url.LastIndexOf('/') + 1);

	public void SetValue(string value) { set(value); }

	/// <summary>
	/// Replaces the node; nested dictionaries become children.
	/// </summary>
	public void SetValue(IDictionary<string, object> value) { set(value); }

	/// <summary>
	/// A handler hears what the node holds when it is added, and again after every write at, under or above the node.
	/// </summary>
	public event EventHandler<ChangedEventArgs> ValueUpdated
	{
		add
		{
			listeners.Add((this, value));
			value(this, new ChangedEventArgs(snapshot()));
		}
		remove { listeners.RemoveAll(l => l.node == this && l.handler == value); }
	}

	/// <summary>
	/// An empty database with no one listening.
	/// </summary>
	public static void reset()
	{
		tree.Clear();
		listeners.Clear();
	}

	void set(object value)
	{
		foreach (string path in tree.Keys.Where(path => under(path, url)).ToList()) tree.Remove(path);
		put(url, value);
		Console.WriteLine("firebase: " + url + " = " + show(value));
		foreach (var (node, handler) in listeners.ToList())
			if (under(node.url, url) || under(url, node.url)) handler(node, new ChangedEventArgs(node.snapshot()));
	}

	static void put(string path, object value)
	{
		if (value is IDictionary<string, object> children) foreach (var child in children) put(path + "/" + child.Key, child.Value);
		else tree[path] = "" + value;
	}

	static string show(object value) =>
		value is IDictionary<string, object> children ? "{" + string.Join(", ", children.Select(c => c.Key + ": " + show(c.Value))) + "}" : "" + value;

	static bool under(string path, string node) => path == node || path.StartsWith(node + "/");

	DataSnapshot snapshot() => new DataSnapshot(url, tree.Where(p => under(p.Key, url)).ToDictionary(p => p.Key, p => p.Value));
}

public class ChangedEventArgs : EventArgs
{
	public DataSnapshot DataSnapshot { get; }

	public ChangedEventArgs(DataSnapshot snapshot) { DataSnapshot = snapshot; }
}

/// <summary>
/// What a node held when the event was raised.
/// </summary>
public class DataSnapshot
{
	readonly string url;
	readonly Dictionary<string, string> values;

	public DataSnapshot(string url, Dictionary<string, string> values) { this.url = url; this.values = values; }

	public DataSnapshot Child(string name) => new DataSnapshot(url + "/" + name, values);

	/// <summary>
	/// Null for a node that holds no value.
	/// </summary>
	public string StringValue => values.TryGetValue(url, out string v) ? v : null;
}
