// Stand-in for the Unity engine (not available here): the base object, with Unity's null check,
// Destroy after game time and lookups over the live components of active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		#region Public Variables

		public string name;

		#endregion


		#region Private Variables

		internal bool destroyed;

		#endregion


		#region Public Methods

		// A destroyed object equals null, as in Unity
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// Destroyed once t seconds of game time have passed, at the start of a frame
		public static void Destroy(Object obj, float t = 0)
		{
			Engine.destroys.Add((obj, Time.time + t));
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.activeSelf) { found.AddRange(go.components.FindAll(type.IsInstanceOfType)); }
			}
			return found.ToArray();
		}

		#endregion


		#region Private Methods

		internal virtual void Kill()
		{
			destroyed = true;
		}

		#endregion
	}
}
