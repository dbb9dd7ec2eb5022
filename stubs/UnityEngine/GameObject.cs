// Stand-in for the Unity engine (not available here): game objects and their components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		#region Public Variables

		public readonly Transform transform;

		public bool activeSelf { get; private set; } = true;

		#endregion


		#region Private Variables

		internal readonly List<Component> components = new List<Component>();

		#endregion


		#region Public Methods

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		// Adds the components that [RequireComponent] names first; Awake runs now, or once the
		// scene being loaded is complete
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!components.Exists(required.type.IsInstanceOfType)) { AddComponent(required.type); }
			}

			Component component = (Component)Activator.CreateInstance(type);
			component.name = name;
			component.gameObject = this;
			components.Add(component);

			if (component is MonoBehaviour behaviour)
			{
				if (Engine.awaking != null) { Engine.awaking.Add(behaviour); }
				else { behaviour.Call("Awake"); }
			}
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			return (T)(object)components.Find(c => c is T);
		}

		#endregion


		#region Private Methods

		internal override void Kill()
		{
			base.Kill();
			foreach (Component component in components.ToArray()) { component.Kill(); }
			Engine.objects.Remove(this);
		}

		#endregion
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal override void Kill()
		{
			base.Kill();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		#region Private Variables

		internal bool started;

		#endregion


		#region Public Methods

		// Runs the routine to its first yield now, then on from the frames
		public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			if (coroutine.Step()) { Engine.coroutines.Add(coroutine); }
			return coroutine;
		}

		#endregion


		#region Private Methods

		// Calls the behaviour's own Awake, Start or Update, where it has one
		internal void Call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}

		#endregion
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
	}
}
