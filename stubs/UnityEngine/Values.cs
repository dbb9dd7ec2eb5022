// Stand-in for the Unity engine (not available here): values, attributes, logging and the
// components that have no engine behind them here (no physics, audio or animation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	#region Values

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	// Keeps the angles it was made from
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Clamp01(float value)
		{
			return Math.Clamp(value, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		// Set by the host or a test
		public static string persistentDataPath;
	}

	#endregion


	#region Attributes

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	#endregion


	#region Components and Assets

	public class Rigidbody : Component
	{
		/// <summary>
		/// Nothing moves the body by this velocity here, unlike Unity, where physics steps it each
		/// fixed update.
		/// </summary>
		public Vector3 velocity;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		// The one-shot clip playing, until Stop
		public AudioClip oneShot;

		public void Stop()
		{
			oneShot = null;
		}

		public void PlayOneShot(AudioClip clip)
		{
			oneShot = clip;
		}
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public void SetTrigger(string name)
		{
			// The trigger stays set here, unlike Unity, where a transition that fires on it resets
			// it.
			parameters[name] = true;
		}
	}

	public class Sprite : Object { }

	#endregion
}
