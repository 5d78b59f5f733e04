// Stand-in only, not a Unity class: runs the engine's frames for a host or a test.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyed = new List<Object>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		// Seconds of frames run, paused or not.
		internal static float realTime;

		public static List<T> Active<T>(bool withInactive = false) where T : Component =>
			objects.Where(o => withInactive || o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		// One frame with these keys held: Start, FixedUpdate, triggers, Update, coroutines, OnGUI.
		public static void Frame(params string[] keys)
		{
			Input.before = Input.held;
			Input.held = new HashSet<string>(keys);
			Debug.lines.Clear();
			GUI.drawn.Clear();
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			realTime += step;
			foreach (var b in Active<MonoBehaviour>().Where(b => Runs(b) && !b.started)) { b.started = true; Send(b, "Start"); }
			if (Time.timeScale > 0) { Call("FixedUpdate"); Triggers(); }
			Call("Update");
			foreach (var w in waiting.Where(w => w.at <= Time.time).ToList()) { waiting.Remove(w); Resume(w.owner, w.routine); }
			Call("OnGUI");
			foreach (var o in destroyed) objects.Remove(o as GameObject);
			destroyed.Clear();
		}

		// Empties the scene and the stand-in's statics.
		public static void Reset()
		{
			objects.Clear();
			destroyed.Clear();
			waiting.Clear();
			touching.Clear();
			Input.held.Clear();
			Input.before.Clear();
			Debug.lines.Clear();
			GUI.drawn.Clear();
			LayerMask.layers.Clear();
			Time.timeScale = 1;
			Time.time = realTime = 0;
			Application.isPlaying = true;
			Application.loadedLevelName = "";
			Application.levelLoaded = null;
			Screen.lockCursor = false;
		}

		// In the editor only [ExecuteInEditMode] scripts run.
		static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy
			&& (Application.isPlaying || b.GetType().IsDefined(typeof(ExecuteInEditMode), true));

		static void Call(string method)
		{
			foreach (var b in Active<MonoBehaviour>()) if (Runs(b)) Send(b, method);
		}

		internal static bool Send(MonoBehaviour b, string method, params object[] args)
		{
			var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(b, args);
			return m != null;
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		// As in Unity, a deactivated object's sounds and coroutines stop for good.
		internal static void Stop(Component c)
		{
			if (c is AudioSource source) source.Stop();
			waiting.RemoveAll(w => w.owner == c);
		}

		// OnTriggerEnter on the first frame that a CharacterController overlaps a trigger, OnTriggerStay on every one.
		static void Triggers()
		{
			var now = new HashSet<(Collider, Collider)>();
			foreach (var player in Active<CharacterController>())
				foreach (var trigger in Active<Collider>().Where(c => c.isTrigger && c.Overlaps(player)))
				{
					now.Add((trigger, player));
					foreach (var b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
					{
						if (!touching.Contains((trigger, player))) Send(b, "OnTriggerEnter", player);
						Send(b, "OnTriggerStay", player);
					}
				}
			touching = now;
		}
	}
}
