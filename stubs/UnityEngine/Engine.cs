// Stand-in for the Unity player: the object world, the frame loop and its script messages, scene
// loading, and the entry points the host program drives it through (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject> ();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>> ();
		internal static readonly Queue<string[]> phoneMessages = new Queue<string[]> ();
		internal static string levelName = string.Empty, pendingLevel, dataPath = "save";
		internal static bool quit, loading;
		internal static int frame;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float time, repeat;
		}

		internal static void Register (GameObject go) { objects.Add (go); }
		internal static List<GameObject> Objects () { return objects.FindAll (o => !o.destroyed); }

		internal static void Added (Component c)
		{
			if (c is Transform && c.gameObject.ownTransform == null) {
				c.gameObject.ownTransform = (Transform)c;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !loading && objects.Contains (c.gameObject) && c.gameObject.activeInHierarchy) {
				mb.awoken = true;
				Call (mb, "Awake");
			}
		}

		internal static void AwakeTree (GameObject go)
		{
			if (loading || go.isAsset || !go.activeInHierarchy || !objects.Contains (go)) {
				return;
			}
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.awoken) {
					mb.awoken = true;
					Call (mb, "Awake");
				}
			}
			foreach (Transform t in go.transform.children.ToArray ()) {
				AwakeTree (t.gameObject);
			}
		}

		internal static MethodInfo FindMethod (Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == args);
				}
				methods [key] = m;
			}
			return m;
		}

		// Calls a script method by name, as Unity's messages do; an exception is logged and the loop
		// goes on.
		internal static bool Call (Component target, string name, params object[] args)
		{
			MethodInfo m = FindMethod (target.GetType (), name, args.Length);
			if (m == null && args.Length == 1) {
				m = FindMethod (target.GetType (), name, 0);
				args = new object[0];
			}
			if (m == null) {
				return false;
			}
			try {
				object r = m.Invoke (target, args);
				if (r is IEnumerator) {
					StartCoroutine ((MonoBehaviour)target, (IEnumerator)r);
				}
			} catch (TargetInvocationException e) {
				Debug.LogError (target.GetType ().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		internal static void Message (GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour && !c.destroyed) {
					Call (c, name, args);
				}
			}
		}

		internal static void Phone (string text) { Console.WriteLine ("phone: " + text); }

		internal static void AddInvoke (MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add (new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, startFrame = frame };
			try {
				if (routine.MoveNext ()) {
					coroutines.Add (c);
				}
			} catch (Exception e) {
				Debug.LogError (e);
			}
			return c;
		}

		internal static void Destroy (Object o, float delay)
		{
			if ((object)o != null && !o.destroyed) {
				doomed.Add (new KeyValuePair<Object, float> (o, Time.time + delay));
			}
		}

		static void DestroyNow (Object o)
		{
			if (o.destroyed) {
				return;
			}
			GameObject go = o as GameObject;
			if (go != null) {
				foreach (Transform t in go.transform.children.ToArray ()) {
					DestroyNow (t.gameObject);
				}
				foreach (Component c in go.components.ToArray ()) {
					DestroyNow (c);
				}
				go.destroyed = true;
				if (go.transform.parent != null) {
					go.transform.parent.children.Remove (go.transform);
				}
				objects.Remove (go);
				kept.Remove (go);
				return;
			}
			MonoBehaviour mb = o as MonoBehaviour;
			if (mb != null && mb.awoken) {
				// Only OnDestroy is sent here, with no OnDisable first. Unity calls OnDisable on
				// an enabled behaviour before its OnDestroy.
				Call (mb, "OnDestroy");
			}
			o.destroyed = true;
			Component comp = o as Component;
			if (comp != null && !comp.gameObject.destroyed && !(comp is Transform)) {
				comp.gameObject.components.Remove (comp);
			}
		}

		internal static GameObject Clone (GameObject original, Vector3? position = null, Quaternion? rotation = null)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject root = CloneTree (original, map);
			root.name = original.name + "(Clone)";
			root.transform.localPosition = position ?? original.transform.position;
			root.transform.localRotation = rotation ?? original.transform.rotation;
			foreach (Object clone in map.Values) {
				if (clone is MonoBehaviour) {
					Remap (clone, map);
				}
			}
			AwakeTree (root);
			return root;
		}

		static GameObject CloneTree (GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject { name = src.name, tag = src.tag, layer = src.layer, selfActive = src.selfActive };
			map [src] = go;
			foreach (Component c in src.components) {
				Component copy = c.CopyTo (go);
				go.components.Add (copy);
				map [c] = copy;
				if (copy is Transform) {
					go.ownTransform = (Transform)copy;
				}
			}
			objects.Add (go);
			foreach (Transform child in src.transform.children) {
				GameObject cc = CloneTree (child.gameObject, map);
				go.transform.children.Add (cc.transform);
				SetParentRaw (cc.transform, go.transform);
			}
			return go;
		}

		static readonly FieldInfo parentField = typeof (Transform).GetField ("parentTransform", BindingFlags.Instance | BindingFlags.NonPublic);
		static void SetParentRaw (Transform child, Transform parent) { parentField.SetValue (child, parent); }

		static void Remap (Object clone, Dictionary<Object, Object> map)
		{
			for (Type t = clone.GetType (); t != typeof (MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (clone);
					Object o = v as Object;
					Object mapped;
					if (o != null && map.TryGetValue (o, out mapped)) {
						f.SetValue (clone, mapped);
					} else if (v is Array && typeof (Object).IsAssignableFrom (v.GetType ().GetElementType ())) {
						Array a = (Array)((Array)v).Clone ();
						for (int i = 0; i < a.Length; i++) {
							Object e = a.GetValue (i) as Object;
							if (e != null && map.TryGetValue (e, out mapped)) {
								a.SetValue (mapped, i);
							}
						}
						f.SetValue (clone, a);
					}
				}
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			foreach (GameObject go in Objects ()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components.ToArray ()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.enabled && !mb.destroyed && mb.awoken) {
						yield return mb;
					}
				}
			}
		}

		static void Pass (string name, bool startedOnly)
		{
			foreach (MonoBehaviour mb in Behaviours ().ToList ()) {
				if ((!startedOnly || mb.started) && !mb.destroyed && mb.gameObject.activeInHierarchy && mb.enabled) {
					Call (mb, name);
				}
			}
		}

		static void LoadPending ()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in Objects ()) {
				if (go.transform.parent == null && !kept.Contains (go)) {
					DestroyNow (go);
				}
			}
			levelName = name;
			Time.timeSinceLevelLoad = 0;
			loading = true;
			try {
				scenes.Find (s => s.Key == name).Value ();
			} finally {
				loading = false;
			}
			// After a load only Awake is run and no OnLevelWasLoaded message is sent, unlike
			// Unity, which sends it to scripts once the new scene is in place.
			foreach (GameObject go in Objects ()) {
				if (go.transform.parent == null) {
					AwakeTree (go);
				}
			}
		}

		static GameObject pressed, hover;

		static GameObject UnderPointer ()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam != null && Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out hit, float.PositiveInfinity)) {
				return hit.collider.gameObject;
			}
			return null;
		}

		// OnMouse messages for the collider under the pointer, as a touch gives them.
		static void MouseMessages ()
		{
			// Messages come only while the pointer is pressed, held or released. This method sends
			// neither OnMouseOver nor OnMouseDrag, whereas Unity sends OnMouseOver every frame the
			// pointer rests on a collider and OnMouseDrag while a press on it is held.
			if (!(Input.down || Input.held || Input.up)) {
				return;
			}
			GameObject now = UnderPointer ();
			if (now != hover) {
				if (hover != null) {
					Message (hover, "OnMouseExit");
				}
				if (now != null && !Input.up) {
					Message (now, "OnMouseEnter");
				}
				hover = Input.up ? null : now;
			}
			if (Input.down && now != null) {
				pressed = now;
				Message (now, "OnMouseDown");
			}
			if (Input.up) {
				if (pressed != null) {
					Message (pressed, "OnMouseUp");
					if (pressed == now) {
						Message (pressed, "OnMouseUpAsButton");
					}
				}
				if (hover != null) {
					Message (hover, "OnMouseExit");
				}
				pressed = hover = null;
			}
		}

		static void Visibility ()
		{
			List<Camera> cams = Objects ().Where (o => o.activeInHierarchy && o.camera != null).Select (o => o.camera).ToList ();
			foreach (GameObject go in Objects ()) {
				Renderer r = go.renderer;
				if (r == null) {
					continue;
				}
				Vector3 min, max;
				if (go.collider != null) {
					go.collider.Bounds (out min, out max);
				} else {
					Vector3 s = go.transform.lossyScale;
					Vector3 half = new Vector3 (Math.Abs (s.x), Math.Abs (s.y), 0) * 0.5f;
					min = go.transform.position - half;
					max = go.transform.position + half;
				}
				bool seen = go.activeInHierarchy && r.enabled && cams.Any (c => c.Sees (min, max));
				if (r.visible && !seen) {
					r.visible = false;
					Message (go, "OnBecameInvisible");
				} else if (seen && !r.visible) {
					r.visible = true;
					Message (go, "OnBecameVisible");
				}
			}
		}

		static void RenderImages ()
		{
			foreach (GameObject go in Objects ()) {
				Camera cam = go.activeInHierarchy ? go.camera : null;
				if (cam == null || !cam.enabled) {
					continue;
				}
				RenderTexture image = new RenderTexture { name = go.name };
				foreach (Component c in go.components.ToArray ()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.enabled && FindMethod (mb.GetType (), "OnRenderImage", 2) != null) {
						RenderTexture dest = new RenderTexture { name = go.name };
						Call (mb, "OnRenderImage", image, dest);
						image = dest;
					}
				}
				cam.image = image;
			}
		}

		internal static void Frame ()
		{
			if (pendingLevel != null) {
				LoadPending ();
			}
			frame++;
			// Every frame advances time by a fixed 1/30 second times timeScale, whereas Unity's
			// deltaTime is the measured length of the previous frame.
			Time.deltaTime = Time.timeScale / 30f;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			// Answers sent while these are handled wait for the next frame.
			for (int n = phoneMessages.Count; n > 0; n--) {
				string[] m = phoneMessages.Dequeue ();
				GameObject target = GameObject.Find (m [0]);
				if (target != null) {
					target.SendMessage (m [1], m [2]);
				}
			}
			// Physics is stepped once per frame with the frame's delta and no FixedUpdate message
			// is sent. Unity steps physics on a fixed timestep and calls FixedUpdate on each step.
			Physics.Step (Time.deltaTime);
			MouseMessages ();
			for (int i = 0; i < 3; i++) {
				List<MonoBehaviour> fresh = Behaviours ().Where (b => !b.started).ToList ();
				if (fresh.Count == 0) {
					break;
				}
				foreach (MonoBehaviour mb in fresh) {
					if (!mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy && mb.enabled) {
						mb.started = true;
						Call (mb, "Start");
					}
				}
			}
			Pass ("Update", true);
			foreach (Invocation inv in invokes.Where (i => i.time <= Time.time).ToList ()) {
				if (inv.owner.destroyed) {
					invokes.Remove (inv);
					continue;
				}
				if (inv.repeat < 0) {
					invokes.Remove (inv);
				} else {
					inv.time += Math.Max (inv.repeat, 1e-4f);
				}
				Call (inv.owner, inv.method);
			}
			invokes.RemoveAll (i => i.owner.destroyed);
			foreach (Coroutine c in coroutines.ToList ()) {
				if (c.startFrame == frame) {
					continue;
				}
				bool alive = !c.owner.destroyed && c.owner.gameObject.activeInHierarchy;
				try {
					// The value the routine yields is never examined, so a yielded WaitForSeconds
					// or nested coroutine resumes on the next frame here. Unity waits for it to
					// finish.
					alive = alive && c.routine.MoveNext ();
				} catch (Exception e) {
					Debug.LogError (e);
					alive = false;
				}
				if (!alive) {
					coroutines.Remove (c);
				}
			}
			foreach (GameObject go in Objects ()) {
				if (go.activeInHierarchy && go.animation != null) {
					go.animation.Move ();
				}
			}
			Pass ("LateUpdate", true);
			Visibility ();
			RenderImages ();
			GUI.lines.Clear ();
			GUI.buttons.Clear ();
			// OnGUI is called once per frame with no event types. Unity calls it for both layout
			// and repaint every frame, plus once per input event.
			Pass ("OnGUI", true);
			foreach (KeyValuePair<Object, float> d in doomed.Where (d => d.Value <= Time.time).ToList ()) {
				doomed.Remove (d);
				DestroyNow (d.Key);
			}
			Input.down = Input.up = false;
			Input.keysDown.Clear ();
		}

		internal static void Reset ()
		{
			foreach (GameObject go in Objects ()) {
				if (go.transform.parent == null) {
					DestroyNow (go);
				}
			}
			objects.Clear ();
			kept.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			doomed.Clear ();
			phoneMessages.Clear ();
			pendingLevel = null;
			levelName = string.Empty;
			quit = false;
			pressed = hover = null;
			Time.time = 0;
			Time.timeScale = 1f;
			Input.down = Input.up = Input.held = false;
			Input.keysDown.Clear ();
			GUI.typed = null;
			Activity.current = new Activity ();
			Activity.PayNext = false;
		}
	}

	// What the host program drives the player with: scenes, the frame loop, input and `show`.
	public static class Engine
	{
		public static void AddScene (string name, Action build) { World.scenes.Add (new KeyValuePair<string, Action> (name, build)); }

		public static void Boot (string scene, string dataPath)
		{
			World.Reset ();
			World.dataPath = dataPath;
			Application.LoadLevel (scene);
		}

		public static void Frame () { World.Frame (); }
		public static bool Quit { get { return World.quit; } }

		// A prefab: kept out of the scene, only cloned.
		public static GameObject Prefab (GameObject go)
		{
			go.transform.parent = null;
			foreach (Transform t in go.GetComponentsInTree ()) {
				World.objects.Remove (t.gameObject);
				t.gameObject.isAsset = true;
			}
			return go;
		}

		public static void AddClip (Animation animation, string name, float length, Vector3? motion = null)
		{
			animation.clips.Add (new AnimationState { name = name, length = length, motion = motion });
		}

		public static void Pointer (float x, float y, bool down, bool up)
		{
			Input.mousePosition = new Vector3 (x, y, 0);
			Input.down = down;
			Input.up = up;
			Input.held = down || (Input.held && !up);
		}

		public static bool Key (string name)
		{
			KeyCode key;
			if (!Enum.TryParse (name, true, out key)) {
				return false;
			}
			Input.keysDown.Add (key);
			return true;
		}

		public static void Type (string text) { GUI.typed = text; }

		// The screen point of an object or GUI button by name, for `tap NAME`.
		public static Vector3? Locate (string name)
		{
			foreach (GameObject go in World.Objects ()) {
				if (go.name != name || !go.activeInHierarchy) {
					continue;
				}
				Camera cam = go.layer == 8 && GameObject.Find ("uiCam") != null ? GameObject.Find ("uiCam").camera : Camera.main;
				Vector3 p = go.transform.position;
				if (go.collider != null) {
					Vector3 min, max;
					go.collider.Bounds (out min, out max);
					p = (min + max) * 0.5f;
				}
				return cam == null ? (Vector3?)null : cam.WorldToScreenPoint (p);
			}
			foreach (KeyValuePair<string, Rect> b in GUI.buttons) {
				if (b.Key.StartsWith (name, StringComparison.OrdinalIgnoreCase)) {
					return new Vector3 (b.Value.x + b.Value.width / 2, Screen.height - (b.Value.y + b.Value.height / 2), 0);
				}
			}
			return null;
		}

		public static string Show ()
		{
			StringBuilder sb = new StringBuilder ();
			sb.AppendLine ("scene " + World.levelName + ", time " + Time.time.ToString ("F1"));
			foreach (GameObject root in World.Objects ()) {
				if (root.transform.parent == null) {
					ShowTree (sb, root, 0);
				}
			}
			foreach (string line in GUI.lines) {
				sb.AppendLine ("gui: " + line);
			}
			foreach (KeyValuePair<string, object> kv in PlayerPrefs.All ()) {
				sb.AppendLine ("pref: " + kv.Key + " = " + kv.Value);
			}
			return sb.ToString ();
		}

		static void ShowTree (StringBuilder sb, GameObject go, int depth)
		{
				if (!go.activeInHierarchy) {
					return;
				}
				string indent = new string (' ', 2 * depth);
				sb.Append (indent + go.name + " " + go.transform.position);
				TextMesh tm = go.GetComponent<TextMesh> ();
				if (tm != null) {
					sb.Append (" text \"" + tm.text + "\"");
				}
				GUIText gt = go.GetComponent<GUIText> ();
				if (gt != null) {
					sb.Append (" text \"" + gt.text + "\"");
				}
				exSprite sp = go.GetComponent<exSprite> ();
				if (sp != null && sp.atlas != null && sp.index >= 0 && sp.index < sp.atlas.names.Length) {
					sb.Append (" sprite " + sp.atlas.names [sp.index]);
				}
				Renderer r = go.renderer;
				if (r != null && r.sharedMaterial != null && r.sharedMaterial.mainTexture != null) {
					sb.Append (" texture " + r.sharedMaterial.mainTexture.name);
				}
				if (r != null && !r.enabled) {
					sb.Append (" hidden");
				}
				Animation a = go.animation;
				if (a != null && a.isPlaying) {
					sb.Append (" playing " + a.playing);
				}
				Camera cam = go.camera;
				if (cam != null && cam.image != null && cam.image.passes.Count > 0) {
					sb.Append (" image " + string.Join (" > ", cam.image.passes.Select (m => m.name)));
				}
				sb.AppendLine ();
				foreach (Transform child in go.transform.children) {
					ShowTree (sb, child.gameObject, depth + 1);
				}
		}
	}

	internal static class TreeExtensions
	{
		internal static List<Transform> GetComponentsInTree (this GameObject go)
		{
			List<Transform> all = new List<Transform> { go.transform };
			foreach (Transform t in go.transform.children) {
				all.AddRange (t.gameObject.GetComponentsInTree ());
			}
			return all;
		}
	}
}
