// Stand-in for Unity's scene objects and components (not Unity): only what the game's scripts and the example use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
		// Taken out of the scene at the end of the frame.
		public static void Destroy(Object o) { Engine.destroyed.Add(o); }
	}

	public enum PrimitiveType { Cube }

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var cube = new GameObject(type.ToString());
			cube.AddComponent<BoxCollider>();
			cube.AddComponent<Renderer>();
			return cube;
		}

		public void SetActive(bool value)
		{
			if (activeSelf && !value) foreach (var c in GetComponentsInChildren(typeof(Behaviour))) Engine.Stop(c);
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b) Engine.Send(b, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		// The object's own components first, then its children's, depth first.
		public Component[] GetComponentsInChildren(Type type) => components.Where(type.IsInstanceOfType)
			.Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren(type))).ToArray();

		public void SendMessage(string method, object value)
		{
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) received |= Engine.Send(b, method, value);
			if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Renderer renderer => gameObject.renderer;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public Vector3 eulerAngles => rotation.eulerAngles;
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 euler) { Rotate(euler.x, euler.y, euler.z); }
		public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }
		public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public static void print(object message) { Debug.Log(message); }
		// Runs to the first yield at once; the engine resumes it after a WaitForSeconds of game time.
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class ExecuteInEditMode : Attribute { }

	public class Material : Object { }
	public class GUIStyle { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public class AudioClip : Object
	{
		public readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float end;
		// From Play until Stop or until the clip's length has passed, paused or not.
		public bool isPlaying => clip != null && Engine.realTime < end;
		public void Play() { end = Engine.realTime + (clip == null ? 0 : clip.length); }
		public void Stop() { end = 0; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var source = new GameObject("One shot audio").AddComponent<AudioSource>();
			source.transform.position = position;
			source.clip = clip;
			source.Play();
		}
	}

	public static class GUI
	{
		// The labels drawn this frame, for the host to show.
		public static readonly List<string> drawn = new List<string>();
		public static bool Button(Rect position, string text, GUIStyle style) { drawn.Add(text); return false; }
	}

	public static class Debug
	{
		// The lines drawn this frame, for the host to show.
		public static readonly List<(Vector3 start, Vector3 end, Color color)> lines = new List<(Vector3, Vector3, Color)>();
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { lines.Add((start, end, color)); }
		// Pauses the editor in Unity; there is no editor here.
		public static void Break() { }
	}

	public static class Application
	{
		// A host sets it false to stand for the editor.
		public static bool isPlaying = true;
		public static string loadedLevelName = "";
		// The name last given to LoadLevel; there are no scenes to load.
		public static string levelLoaded;
		public static void LoadLevel(string name) { levelLoaded = name; }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool lockCursor;
	}

	public static class Time
	{
		public static float deltaTime = Engine.step, timeScale = 1, time;
	}

	public static class Input
	{
		// The keys the host holds this frame and the frame before.
		internal static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
