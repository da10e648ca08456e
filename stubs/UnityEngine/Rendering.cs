// Stand-in for Unity 4's rendering side. Nothing is drawn: renderers, materials, textures, cameras
// and text keep their state so that the host can show it, and GUI calls write into a list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		internal byte[] bytes = new byte[0];
		/// <summary>
		/// Width and height are ignored, whereas Unity creates a texture of that size.
		/// </summary>
		public Texture2D (int width, int height) { }
	}

	public class RenderTexture : Texture
	{
		// The materials the image has passed through, oldest first.
		internal readonly List<Material> passes = new List<Material> ();
	}

	public class Shader : Object
	{
		/// <summary>
		/// An unknown name still gives a new shader, whereas Unity returns null.
		/// </summary>
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		internal readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public Material (Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }
		public Material (Material source)
		{
			shader = source.shader;
			name = source.name;
			mainTexture = source.mainTexture;
			color = source.color;
			foreach (KeyValuePair<string, object> kv in source.values) {
				values [kv.Key] = kv.Value;
			}
		}
		public void SetTextureOffset (string propertyName, Vector2 offset) { values [propertyName + "_Offset"] = offset; }
		public void SetTextureScale (string propertyName, Vector2 scale) { values [propertyName + "_Scale"] = scale; }
		public void SetFloat (string propertyName, float value) { values [propertyName] = value; }
		public void SetVector (string propertyName, Vector3 value) { values [propertyName] = value; }
	}

	public class Renderer : Component
	{
		bool isEnabled = true;
		Material instance;
		public Material sharedMaterial;
		internal bool visible;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

		// The first access makes the object's own copy, as Unity does.
		public Material material {
			get {
				if (instance == null) {
					instance = new Material (sharedMaterial ?? new Material ((Shader)null));
					sharedMaterial = instance;
				}
				return instance;
			}
			set { instance = value; sharedMaterial = value; }
		}

		internal override Component CopyTo (GameObject owner)
		{
			Renderer r = (Renderer)base.CopyTo (owner);
			r.instance = null;
			r.visible = false;
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUISkin : Object { }

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 480 by 800, whereas Unity reports the real display size.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 16.67f;
		internal RenderTexture image;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go == null ? null : go.camera;
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 (((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}

		public Ray ScreenPointToRay (Vector3 p) { return new Ray (ScreenToWorldPoint (new Vector3 (p.x, p.y, 0)), transform.forward); }

		internal bool Sees (Vector3 min, Vector3 max)
		{
			float aspect = (float)Screen.width / Screen.height;
			Vector3 c = transform.position;
			float hw = orthographicSize * aspect, hh = orthographicSize;
			return max.x >= c.x - hw && min.x <= c.x + hw && max.y >= c.y - hh && min.y <= c.y + hh;
		}
	}

	public static class Graphics
	{
		public static void Blit (RenderTexture source, RenderTexture dest, Material mat)
		{
			// No pixels are copied: dest only records the source's chain of materials plus this
			// one, whereas Unity renders through the material.
			dest.passes.Clear ();
			dest.passes.AddRange (source.passes);
			dest.passes.Add (mat);
		}
	}

	public static class GUI
	{
		internal static readonly List<string> lines = new List<string> ();
		internal static readonly List<KeyValuePair<string, Rect>> buttons = new List<KeyValuePair<string, Rect>> ();
		internal static string typed;
		static Vector2 offset;
		public static GUISkin skin;

		// A button is pressed on the frame a click is released inside it (GUI y runs down).
		public static bool Button (Rect r, string text)
		{
			r = new Rect (r.x + offset.x, r.y + offset.y, r.width, r.height);
			lines.Add ("[" + text + "]");
			buttons.Add (new KeyValuePair<string, Rect> (text, r));
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonUp (0) && r.Contains (new Vector2 (m.x, Screen.height - m.y));
		}
		public static void Label (Rect r, string text) { lines.Add (text); }
		public static void Box (Rect r, string text) { lines.Add ("== " + text + " =="); }
		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			// The scroll position is returned unchanged and nothing is clipped, whereas Unity
			// scrolls and clips the view.
			offset = new Vector2 (position.x, position.y);
			return scrollPosition;
		}
		public static void EndScrollView () { offset = Vector2.zero; }
		public static string TextField (Rect r, string text, int maxLength)
		{
			if (typed != null) {
				text = typed.Length > maxLength ? typed.Substring (0, maxLength) : typed;
				typed = null;
			}
			lines.Add ("<" + text + ">");
			return text;
		}
	}

	public static class GUILayout
	{
		public static void Label (string text) { GUI.Label (Next (), text); }
		public static bool Button (string text) { return GUI.Button (Next (), text); }
		/// <summary>
		/// No row layout is made, so items stay stacked one below another, whereas Unity places
		/// them side by side.
		/// </summary>
		public static void BeginHorizontal () { }
		public static void EndHorizontal () { }
		static Rect Next () { return new Rect (0, 30 * GUI.lines.Count, Screen.width, 30); }
	}
}
