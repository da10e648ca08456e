// Working replacement of the iTween plug-in, written from its callers: MoveTo (position, x, or a
// path with orienttopath and lookahead), ScaleTo, RotateTo, RotateAdd, ShakePosition, Stop and Hash,
// tweening over frames with time, delay, easetype, looptype and oncomplete(target).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class iTween : MonoBehaviour
	{
		public enum EaseType { linear, easeInOutBack, easeInOutExpo }
		public enum LoopType { none, loop, pingPong }

		string kind;
		Hashtable args;
		float startTime, duration, delay;
		EaseType ease;
		LoopType loop;
		bool forward = true;
		Vector3 from, to;
		Quaternion rotFrom, rotTo;
		Vector3[] path;

		public static Hashtable Hash (params object[] pairs)
		{
			Hashtable h = new Hashtable (StringComparer.OrdinalIgnoreCase);
			// An odd trailing argument is silently dropped and a table is still returned. iTween's
			// Hash logs an error and returns null for an odd count.
			for (int i = 0; i + 1 < pairs.Length; i += 2) {
				h [pairs [i]] = pairs [i + 1];
			}
			return h;
		}

		public static void MoveTo (GameObject target, Hashtable args) { Launch (target, "move", args); }
		public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, "scale", args); }
		public static void RotateTo (GameObject target, Hashtable args) { Launch (target, "rotate", args); }
		public static void RotateAdd (GameObject target, Hashtable args) { Launch (target, "rotateadd", args); }
		public static void ShakePosition (GameObject target, Hashtable args) { Launch (target, "shake", args); }

		public static void Stop (GameObject target)
		{
			foreach (Component c in target.components.ToArray ()) {
				if (c is iTween) {
					Destroy (c);
				}
			}
		}

		// A new tween of a kind replaces the running one of that kind on the object.
		static void Launch (GameObject target, string kind, Hashtable args)
		{
			foreach (Component c in target.components.ToArray ()) {
				iTween old = c as iTween;
				if (old != null && old.kind == kind && !old.destroyed) {
					old.destroyed = true;
					target.components.Remove (old);
				}
			}
			iTween t = target.AddComponent<iTween> ();
			t.kind = kind;
			t.args = args;
			t.duration = args.ContainsKey ("time") ? Convert.ToSingle (args ["time"]) : 1f;
			t.delay = args.ContainsKey ("delay") ? Convert.ToSingle (args ["delay"]) : 0f;
			// Only three ease types exist here, so any other iTween ease name makes Enum.Parse
			// throw an ArgumentException. iTween itself accepts its full set of easing names.
			t.ease = args.ContainsKey ("easetype") ? Parse<EaseType> (args ["easetype"]) : EaseType.linear;
			t.loop = args.ContainsKey ("looptype") ? Parse<LoopType> (args ["looptype"]) : LoopType.none;
			t.startTime = Time.time + t.delay;
			t.Setup ();
		}

		static T Parse<T> (object v) where T : struct
		{
			return v is T ? (T)v : (T)Enum.Parse (typeof (T), v.ToString (), true);
		}

		float Arg (string key, float fallback) { return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : fallback; }

		void Setup ()
		{
			Transform tr = transform;
			from = kind == "scale" ? tr.localScale : tr.position;
			rotFrom = tr.rotation;
			switch (kind) {
			case "move":
				path = args ["path"] as Vector3[];
				to = args.ContainsKey ("position") ? (Vector3)args ["position"] : new Vector3 (Arg ("x", from.x), Arg ("y", from.y), Arg ("z", from.z));
				break;
			case "scale":
				to = (Vector3)args ["scale"];
				break;
			case "rotate":
				rotTo = Quaternion.Euler ((Vector3)args ["rotation"]);
				break;
			case "rotateadd":
				rotTo = rotFrom * Quaternion.Euler (Arg ("x", 0), Arg ("y", 0), Arg ("z", 0));
				break;
			case "shake":
				to = new Vector3 (Arg ("x", 0), Arg ("y", 0), Arg ("z", 0));
				break;
			}
		}

		static float Ease (EaseType type, float t)
		{
			switch (type) {
			case EaseType.easeInOutExpo:
				return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? Mathf.Pow (2, 20 * t - 10) / 2 : (2 - Mathf.Pow (2, -20 * t + 10)) / 2;
			case EaseType.easeInOutBack:
				const float c = 1.70158f * 1.525f;
				return t < 0.5f ? Mathf.Pow (2 * t, 2) * ((c + 1) * 2 * t - c) / 2 : (Mathf.Pow (2 * t - 2, 2) * ((c + 1) * (t * 2 - 2) + c) + 2) / 2;
			default:
				return t;
			}
		}

		/// <summary>
		/// Nodes are joined by straight segments, each taking an equal share of t. iTween instead
		/// moves along a Catmull-Rom spline through the nodes.
		/// </summary>
		static Vector3 OnPath (Vector3[] nodes, float t)
		{
			float scaled = Mathf.Clamp01 (t) * (nodes.Length - 1);
			int i = Math.Min ((int)scaled, nodes.Length - 2);
			return Vector3.Lerp (nodes [i], nodes [i + 1], scaled - i);
		}

		void Apply (float p)
		{
			float e = Ease (ease, p);
			Transform tr = transform;
			switch (kind) {
			case "move":
				if (path != null && path.Length > 1) {
					tr.position = OnPath (path, e);
					if (args.ContainsKey ("orienttopath") && (bool)args ["orienttopath"]) {
						tr.LookAt (OnPath (path, e + Arg ("lookahead", 0.05f)));
					}
				} else {
					tr.position = Vector3.Lerp (from, to, e);
				}
				break;
			case "scale":
				tr.localScale = Vector3.Lerp (from, to, e);
				break;
			case "rotate":
			case "rotateadd":
				// Euler angles are lerped component by component with no wrapping, so a turn from
				// 350 to 10 degrees sweeps 340 degrees the long way. iTween's RotateTo takes the
				// shorter way.
				Vector3 a = rotFrom.eulerAngles, b = rotTo.eulerAngles;
				if (kind == "rotateadd") {
					b = a + new Vector3 (Arg ("x", 0), Arg ("y", 0), Arg ("z", 0));
				}
				tr.rotation = Quaternion.Euler (Vector3.Lerp (a, b, e));
				break;
			case "shake":
				float fade = 1 - p;
				tr.position = from + new Vector3 (Random.Range (-to.x, to.x), Random.Range (-to.y, to.y), Random.Range (-to.z, to.z)) * fade;
				break;
			}
		}

		void Update ()
		{
			if (Time.time < startTime) {
				return;
			}
			float p = duration <= 0 ? 1 : Mathf.Clamp01 ((Time.time - startTime) / duration);
			Apply (forward ? p : 1 - p);
			if (p < 1) {
				return;
			}
			if (kind == "shake") {
				transform.position = from;
			}
			switch (loop) {
			case LoopType.loop:
				startTime = Time.time;
				return;
			case LoopType.pingPong:
				forward = !forward;
				startTime = Time.time;
				return;
			}
			Destroy (this);
			// Only the message name is sent and any oncompleteparams value is ignored, whereas
			// iTween passes it to the receiving method.
			if (args.ContainsKey ("oncomplete")) {
				GameObject target = args.ContainsKey ("oncompletetarget") ? (GameObject)args ["oncompletetarget"] : gameObject;
				target.SendMessage ((string)args ["oncomplete"]);
			}
		}
	}

	// The nodes of a named path in the scene.
	public class iTweenPath : MonoBehaviour
	{
		public string pathName = string.Empty;
		public List<Vector3> nodes = new List<Vector3> ();

		public static Vector3[] GetPath (string requestedName)
		{
			foreach (GameObject go in World.Objects ()) {
				iTweenPath p = go.GetComponent<iTweenPath> ();
				if (p != null && p.pathName == requestedName) {
					return p.nodes.ToArray ();
				}
			}
			Debug.LogError ("No path with that name exists! Are you sure you wrote it correctly?");
			return null;
		}
	}
}
