// Test helper: starts the host on a scene as a fresh phone would (own data folder, the game's
// static state as at launch) and runs typed commands through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class Play
{
	static readonly List<KeyValuePair<FieldInfo, object>> launchState = new List<KeyValuePair<FieldInfo, object>> ();

	static Play ()
	{
		foreach (Type t in typeof (player).Assembly.GetTypes ()) {
			foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition) {
					launchState.Add (new KeyValuePair<FieldInfo, object> (f, f.GetValue (null)));
				}
			}
		}
	}

	public static string DataPath { get; private set; }
	public static StringWriter Output { get; private set; }
	static string server;

	// The WebStub, started once in this process on a free port, serving a folder the tests fill.
	public static string WebRoot = Path.Combine (Path.GetTempPath (), "game-tests", "web" + Guid.NewGuid ().ToString ("N"));
	public static string Server ()
	{
		if (server == null) {
			Directory.CreateDirectory (WebRoot);
			TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
			MethodInfo main = Assembly.Load ("WebStub").GetType ("WebStub").GetMethod ("Main", BindingFlags.Static | BindingFlags.NonPublic);
			new Thread (() => main.Invoke (null, new object[] { new[] { port.ToString (), WebRoot } })) { IsBackground = true }.Start ();
			server = "http://127.0.0.1:" + port;
			for (int i = 0; i < 50; i++) {
				try {
					new TcpClient ("127.0.0.1", port).Close ();
					break;
				} catch (SocketException) {
					Thread.Sleep (100);
				}
			}
		}
		return server;
	}

	public static void WebFile (string path, string text)
	{
		Server ();
		string file = Path.Combine (WebRoot, path);
		Directory.CreateDirectory (Path.GetDirectoryName (file));
		File.WriteAllText (file, text);
	}

	// settings: NAME=VALUE pairs for this start; the others are cleared.
	public static void Start (string scene, params string[] settings)
	{
		foreach (string name in new[] { "MUSIC_OFF", "NO_SOCIAL", "FB_DATA" }) {
			Environment.SetEnvironmentVariable (name, null);
		}
		string server = "http://127.0.0.1:9";
		foreach (string s in settings) {
			string[] kv = s.Split (new[] { '=' }, 2);
			if (kv [0] == "WWW_SERVER") {
				server = kv [1];
			}
			Environment.SetEnvironmentVariable (kv [0], kv [1]);
		}
		foreach (KeyValuePair<FieldInfo, object> kv in launchState) {
			kv.Key.SetValue (null, kv.Value);
		}
		DataPath = Path.Combine (Path.GetTempPath (), "game-tests", Guid.NewGuid ().ToString ("N"));
		Environment.SetEnvironmentVariable ("DATA_PATH", DataPath);
		Environment.SetEnvironmentVariable ("WWW_SERVER", server);
		UnityEngine.Random.seed = 1;
		Output = new StringWriter ();
		Console.SetOut (Output);
		Host.Start (scene);
	}

	public static void Run (params string[] lines)
	{
		foreach (string line in lines) {
			Host.Run (line);
		}
	}

	public static GameObject Find (string name) { return GameObject.Find (name); }
	public static List<string> Children (string name)
	{
		List<string> names = new List<string> ();
		foreach (Transform t in Find (name).transform) {
			names.Add (t.name);
		}
		return names;
	}
	public static int Count (string name) { return World.Objects ().FindAll (o => o.name == name).Count; }
	public static string Sprite (string name) { exSprite s = Get<exSprite> (name); return s.atlas.names [s.index]; }
	public static void StopSpawner () { World.invokes.RemoveAll (i => i.owner is GameController); }
	public static player Player { get { return Get<player> ("player"); } }
	public static ManageStore Store { get { return Get<ManageStore> ("StoreMan"); } }

	// Private state of a script, for the rules a test checks.
	public static T Field<T> (object target, string name)
	{
		return (T)target.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue (target);
	}
	public static void SetField (object target, string name, object value)
	{
		target.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue (target, value);
	}
	public static void Call (object target, string name)
	{
		target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke (target, null);
	}

	// From the menu into a run: closes the day's gift pack, plays past the help scene.
	public static void ToGameplay ()
	{
		Start ("MainMenu");
		Run ("wait 1", "tap GiftExitBut", "tap PlayBut", "wait 0.1", "tap HelpStart", "wait 0.1");
	}

	// A prefab of the spawner placed on the runner, so that it meets it on the next frame.
	public static GameObject Hit (GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate (prefab, Find ("player").transform.position, Quaternion.identity);
		go.transform.parent = Find ("GameController").transform;
		return go;
	}
	public static T Get<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }
}
