// Stand-in for the Unity engine's player loop (no Unity here): the host registers the build's
// scenes, loads one and runs frames; Awake, Start, Update, coroutines and Destroy run from here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		#region Public Variables

		// Scene builders by build index, as the host registers them
		public static readonly List<Action> scenes = new List<Action>();

		#endregion


		#region Private Variables

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
		// Collects the scene's behaviours while it is built, so Awake runs once its fields are set
		internal static List<MonoBehaviour> awaking;
		internal static int activeScene = -1, pendingScene = -1, frameCount;

		#endregion


		#region Public Methods

		// Loads a scene now: every object of the scene before is destroyed
		public static void Load(int buildIndex)
		{
			foreach (GameObject go in objects.ToArray()) { go.Kill(); }
			coroutines.Clear();
			destroys.Clear();
			activeScene = buildIndex;
			pendingScene = -1;

			awaking = new List<MonoBehaviour>();
			scenes[buildIndex]();
			List<MonoBehaviour> built = awaking;
			awaking = null;
			foreach (MonoBehaviour behaviour in built) { behaviour.Call("Awake"); }
		}

		public static void Frame(float deltaTime = 1f / 60)
		{
			// A load asked for in the frame before completes here, as at the end of that frame
			if (pendingScene >= 0) { Load(pendingScene); }

			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;

			foreach ((Object obj, float time) destroy in destroys.ToArray())
			{
				if (Time.time >= destroy.time) { destroys.Remove(destroy); destroy.obj.Kill(); }
			}

			MonoBehaviour[] live = Array.FindAll(Array.ConvertAll(Object.FindObjectsOfType(typeof(MonoBehaviour)), o => (MonoBehaviour)o), b => b.enabled);
			foreach (MonoBehaviour behaviour in live)
			{
				if (!behaviour.started) { behaviour.started = true; behaviour.Call("Start"); }
			}
			foreach (MonoBehaviour behaviour in live) { behaviour.Call("Update"); }

			// Coroutines end with their object
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.owner == null || coroutine.Due && !coroutine.Step()) { coroutines.Remove(coroutine); }
			}
		}

		#endregion
	}

	public class Coroutine
	{
		#region Private Variables

		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		int frame;
		float wakeTime;

		#endregion


		#region Private Methods

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// null or 0 waits for the next frame, WaitForSeconds for that much game time
		internal bool Due { get { return Engine.frameCount > frame && Time.time >= wakeTime; } }

		internal bool Step()
		{
			if (!routine.MoveNext()) { return false; }
			frame = Engine.frameCount;
			wakeTime = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}

		#endregion
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime, time;
	}
}
