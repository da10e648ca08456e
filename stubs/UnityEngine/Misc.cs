// Stand-in for the rest of Unity 4 that the scripts call: Time, Input, Application, PlayerPrefs,
// Debug, SystemInfo, AudioSource, Animation, ParticleEmitter and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// fixedTime simply returns time here, whereas Unity gives the time at which the latest
		/// FixedUpdate started.
		/// </summary>
		public static float fixedTime { get { return time; } }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { None, Space, Escape, Mouse0 }

	public static class Input
	{
		internal static bool down, up, held;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetKeyDown (KeyCode key) { return key == KeyCode.Mouse0 ? down : keysDown.Contains (key); }
		public static bool GetKey (KeyCode key) { return key == KeyCode.Mouse0 ? held : keysDown.Contains (key); }
	}

	public static class Application
	{
		public static string persistentDataPath { get { return World.dataPath; } }
		/// <summary>
		/// Always false in this stub, whereas Unity returns true when running inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get { return World.levelName; } }
		public static void LoadLevel (int index) { World.pendingLevel = World.scenes [index].Key; }
		public static void LoadLevel (string name)
		{
			int i = World.scenes.FindIndex (s => string.Equals (s.Key, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0) {
				Debug.LogError ("Level '" + name + "' is not in the build");
				return;
			}
			LoadLevel (i);
		}
		public static void OpenURL (string url) { World.Phone ("open url " + url); }
		public static void Quit () { World.Phone ("quit"); World.quit = true; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string loadedFrom;

		// Kept typed, as Unity does, in a file under persistentDataPath.
		internal static Dictionary<string, object> All ()
		{
			string file = Path.Combine (World.dataPath, "playerprefs.txt");
			if (prefs == null || loadedFrom != file) {
				prefs = new Dictionary<string, object> ();
				loadedFrom = file;
				if (File.Exists (file)) {
					foreach (string line in File.ReadAllLines (file)) {
						string[] p = line.Split (new[] { '\t' }, 3);
						if (p.Length == 3) {
							prefs [p [1]] = p [0] == "int" ? int.Parse (p [2]) : p [0] == "float" ? (object)float.Parse (p [2], CultureInfo.InvariantCulture) : p [2];
						}
					}
				}
			}
			return prefs;
		}

		/// <summary>
		/// Each Set rewrites the whole prefs file at once, whereas Unity keeps changes in memory
		/// until PlayerPrefs.Save is called or the application quits.
		/// </summary>
		static void Set (string key, object value)
		{
			All () [key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, object> kv in prefs) {
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				lines.Add (type + "\t" + kv.Key + "\t" + Convert.ToString (kv.Value, CultureInfo.InvariantCulture));
			}
			Directory.CreateDirectory (World.dataPath);
			File.WriteAllLines (loadedFrom, lines);
		}

		static T Get<T> (string key, T defaultValue)
		{
			object v;
			return All ().TryGetValue (key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt (string key) { return Get (key, 0); }
		public static int GetInt (string key, int defaultValue) { return Get (key, defaultValue); }
		public static float GetFloat (string key) { return Get (key, 0f); }
		public static float GetFloat (string key, float defaultValue) { return Get (key, defaultValue); }
		public static string GetString (string key, string defaultValue) { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetFloat (string key, float value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value); }
	}

	public static class Debug
	{
		static readonly bool verbose = Environment.GetEnvironmentVariable ("UNITY_LOG") == "1";
		/// <summary>
		/// Messages are printed only when the UNITY_LOG environment variable is 1, whereas Unity
		/// always logs them.
		/// </summary>
		public static void Log (object message)
		{
			if (verbose) {
				Console.Error.WriteLine ("log: " + message);
			}
		}
		public static void LogError (object message) { Console.Error.WriteLine ("error: " + message); }
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Play only sets a flag, so isPlaying stays true until Stop is called, whereas in Unity it
		/// turns false once the clip has finished.
		/// </summary>
		public void Play () { playing = true; }
		public void Stop () { playing = false; }
	}

	public class AnimationState
	{
		public string name;
		public float length = 1f;
		public float speed = 1f;
		internal Vector3? motion;
	}

	// Clips have a name and a length set by the scene; a clip plays for length/speed seconds. A clip
	// with a motion moves its object in a straight line, from where it stood when the clip started
	// to the motion's local position at the clip's end.
	public class Animation : Behaviour
	{
		internal List<AnimationState> clips = new List<AnimationState> ();
		AnimationState current;
		float startTime;
		Vector3 from;
		bool moving;

		internal override Component CopyTo (GameObject owner)
		{
			Animation a = (Animation)base.CopyTo (owner);
			a.clips = clips.ConvertAll (c => new AnimationState { name = c.name, length = c.length, speed = c.speed, motion = c.motion });
			a.current = null;
			a.moving = false;
			return a;
		}

		public AnimationState this [string name] { get { return clips.Find (c => c.name == name); } }
		public bool isPlaying {
			get { return current != null && Time.time - startTime < current.length / Math.Abs (current.speed == 0 ? 1e-6f : current.speed); }
		}
		internal string playing { get { return isPlaying ? current.name : null; } }
		public bool Play () { return clips.Count > 0 && Play (clips [0].name); }
		public bool Play (string name)
		{
			current = this [name];
			startTime = Time.time;
			from = transform.localPosition;
			moving = current != null && current.motion != null;
			return current != null;
		}

		internal void Move ()
		{
			if (moving) {
				float t = Math.Min (1f, (Time.time - startTime) * Math.Abs (current.speed) / current.length);
				transform.localPosition = Vector3.Lerp (from, current.motion.Value, t);
				moving = t < 1f;
			}
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	// file:// reads the file; http and https fetch the URL, or WWW_SERVER/<host>/<path>?<query>
	// where that setting is given. The fetch is done when the object is made.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (5) };
		readonly string url;
		public string error;
		public byte[] bytes = new byte[0];

		/// <summary>
		/// The request blocks inside the constructor, so isDone is always true, whereas Unity's WWW
		/// downloads asynchronously and isDone turns true later.
		/// </summary>
		public WWW (string url)
		{
			this.url = url;
			try {
				if (url.StartsWith ("file://")) {
					bytes = File.ReadAllBytes (url.Substring (7));
					return;
				}
				string server = Environment.GetEnvironmentVariable ("WWW_SERVER");
				string target = url;
				if (!string.IsNullOrEmpty (server)) {
					Uri u = new Uri (url);
					target = server.TrimEnd ('/') + "/" + u.Host + u.PathAndQuery;
				}
				HttpResponseMessage r = client.GetAsync (target).GetAwaiter ().GetResult ();
				if (!r.IsSuccessStatusCode) {
					error = (int)r.StatusCode + " " + r.ReasonPhrase;
					return;
				}
				bytes = r.Content.ReadAsByteArrayAsync ().GetAwaiter ().GetResult ();
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public bool isDone { get { return true; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString (bytes); } }
		public Texture2D texture {
			// The image is not decoded: the result is a one-by-one texture holding the raw bytes,
			// whereas Unity decodes the image into its pixels.
			get { return new Texture2D (1, 1) { name = Path.GetFileName (new Uri (url).AbsolutePath), bytes = bytes }; }
		}
		public static string EscapeURL (string s) { return WebUtility.UrlEncode (s); }
	}
}
