// Working replacement of the ex2D plug-in's parts the scripts call, written from its callers:
// exAtlas (element names), exSprite (atlas, index, SetSprite, scale) and exSpriteAnimation, whose
// default clip's events call methods on the object by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class exAtlas : Object
	{
		public string[] names;
		public exAtlas (params string[] names) { this.names = names; }
		public int GetIndexByName (string name) { return Array.IndexOf (names, name); }
	}

	public class exSprite : MonoBehaviour
	{
		public exAtlas atlas;
		public int index;
		public Vector2 scale = new Vector2 (1, 1);

		public void SetSprite (exAtlas atlas, int index, bool useTextureOffset)
		{
			this.atlas = atlas;
			this.index = index;
		}
	}

	public class exSpriteAnimClip
	{
		public float length = 1f;
		// Each event: the time into the clip, and the method called on the object then.
		public List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>> ();
	}

	public class exSpriteAnimation : MonoBehaviour
	{
		public exSpriteAnimClip defaultAnimation;
		float playStart = -1f;
		float lastTime;

		public void PlayDefault ()
		{
			playStart = Time.time;
			lastTime = -1e-4f;
		}

		void Update ()
		{
			if (playStart < 0 || defaultAnimation == null) {
				return;
			}
			float t = Time.time - playStart;
			foreach (KeyValuePair<float, string> e in defaultAnimation.events) {
				if (e.Key > lastTime && e.Key <= t) {
					gameObject.SendMessage (e.Value);
				}
			}
			lastTime = t;
			if (t >= defaultAnimation.length) {
				playStart = -1f;
			}
		}
	}
}
