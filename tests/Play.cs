// Test helper: starts the host on a scene as a fresh phone would (own data folder, the game's
// static state as at launch) and runs typed commands through it.
using System;
using System.Collections.Generic;
using System.IO;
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

	public static void Start (string scene, string server = "http://127.0.0.1:9", int seed = 1)
	{
		foreach (KeyValuePair<FieldInfo, object> kv in launchState) {
			kv.Key.SetValue (null, kv.Value);
		}
		DataPath = Path.Combine (Path.GetTempPath (), "game-tests", Guid.NewGuid ().ToString ("N"));
		Environment.SetEnvironmentVariable ("DATA_PATH", DataPath);
		Environment.SetEnvironmentVariable ("WWW_SERVER", server);
		UnityEngine.Random.seed = seed;
		Host.Start (scene);
	}

	public static void Run (params string[] lines)
	{
		foreach (string line in lines) {
			Host.Run (line);
		}
	}

	public static GameObject Find (string name) { return GameObject.Find (name); }
	public static T Get<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }
}
