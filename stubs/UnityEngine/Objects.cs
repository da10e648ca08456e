// Stand-in for Unity 4's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Destroyed objects equal null; Instantiate clones a hierarchy, pointing references inside it at
// the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static void Destroy (Object o) { World.Destroy (o, 0f); }
		public static void Destroy (Object o, float t) { World.Destroy (o, t); }
		public static void DestroyObject (Object o) { World.Destroy (o, 0f); }

		public static void DontDestroyOnLoad (Object o)
		{
			GameObject go = o as GameObject ?? (o as Component).gameObject;
			World.kept.Add (go.transform.root.gameObject);
		}

		public static Object Instantiate (Object original)
		{
			GameObject go = original as GameObject;
			// Any other object is returned as it is, not copied, whereas Unity clones it; for a
			// component, Unity clones its whole GameObject and returns the copy of that component.
			return go != null ? World.Clone (go) : (Object)original;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = World.Clone ((GameObject)original, position, rotation);
			return go;
		}
	}

	public enum Space { World, Self }

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool selfActive = true;
		internal bool isAsset;
		internal readonly List<Component> components = new List<Component> ();
		internal Transform ownTransform;

		public GameObject (string name)
		{
			this.name = name;
			ownTransform = AddComponent<Transform> ();
			World.Register (this);
		}

		// A clone's object: its components, Transform first, are copied in by World.Clone.
		internal GameObject () { }

		public Transform transform { get { return ownTransform; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy {
			get { return selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }

		public void SetActive (bool value)
		{
			selfActive = value;
			if (value) {
				World.AwakeTree (this);
			}
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof (T)); }
		public Component GetComponent (Type type)
		{
			foreach (Component c in components) {
				if (type.IsInstanceOfType (c) && !c.destroyed) {
					return c;
				}
			}
			return null;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			World.Added (c);
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }

		public static GameObject Find (string name)
		{
			foreach (GameObject go in World.Objects ()) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, whereas Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			foreach (GameObject go in World.Objects ()) {
				if (go.tag == tag && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour) {
					World.Call (c, methodName, value);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }

		// The copy a clone of the object gets; engine components copy all their state.
		internal virtual Component CopyTo (GameObject owner)
		{
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		/// <summary>
		/// Changing enabled only sets the flag, and no OnEnable or OnDisable message is sent as it
		/// is in Unity.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Scripts copy their public fields, as Unity does; private state starts anew.
		internal override Component CopyTo (GameObject owner)
		{
			MonoBehaviour c = (MonoBehaviour)Activator.CreateInstance (GetType (), true);
			c.gameObject = owner;
			c.enabled = enabled;
			for (Type t = GetType (); t != typeof (MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Only public fields are copied, and reference values such as arrays and lists
					// are shared with the original, whereas Unity also copies private fields
					// marked SerializeField and deep-copies serialized data.
					if (f.IsPublic) {
						f.SetValue (c, f.GetValue (this));
					}
				}
			}
			return c;
		}

		public void Invoke (string methodName, float time) { World.AddInvoke (this, methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { World.AddInvoke (this, methodName, time, repeatRate); }
		public Coroutine StartCoroutine (IEnumerator routine) { return World.StartCoroutine (this, routine); }
		public Coroutine StartCoroutine (string methodName)
		{
			MethodInfo m = World.FindMethod (GetType (), methodName, 0);
			return World.StartCoroutine (this, (IEnumerator)m.Invoke (this, null));
		}
		public static void print (object message) { Debug.Log (message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int startFrame;
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}
}
