// Stand-in for Unity's Android bridge: AndroidJNI, and AndroidJavaClass/AndroidJavaObject, whose
// calls on "com.unity3d.player.UnityPlayer".currentActivity reach the activity stand-in.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread () { return 0; }
		/// <summary>
		/// Every lookup here gives IntPtr.Zero whatever the name, unlike Unity, where a class or
		/// field that exists gives a real reference.
		/// </summary>
		public static IntPtr FindClass (string name) { return IntPtr.Zero; }
		public static IntPtr GetStaticFieldID (IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
		public static IntPtr GetStaticObjectField (IntPtr clazz, IntPtr fieldID) { return IntPtr.Zero; }
	}

	public class AndroidJavaObject
	{
		internal object target;

		public void Call (string methodName, params object[] args) { Call<object> (methodName, args); }

		public T Call<T> (string methodName, params object[] args)
		{
			MethodInfo m = target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault (x => x.Name == methodName && x.GetParameters ().Length == args.Length);
			if (m == null) {
				throw new Exception ("java.lang.NoSuchMethodError: " + methodName);
			}
			return (T)m.Invoke (target, args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaClass (string className) { this.className = className; }

		public T GetStatic<T> (string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") {
				return (T)(object)new AndroidJavaObject { target = Activity.current };
			}
			throw new Exception ("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}
	}
}
