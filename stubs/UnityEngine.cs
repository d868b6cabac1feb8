// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI and the ads namespace), which can't run
// here: only what the scripts call, plus the frame step (Engine.Frame) and the scene-load hook
// (Application.sceneLoader) that the host needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string name, tag;
		public bool activeSelf { get; private set; } = true;
		public GameObject(string name = "GameObject", string tag = "Untagged") { this.name = name; this.tag = tag; all.Add(this); }
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// An unknown tag just matches nothing here and gives an empty array; Unity throws when
		/// asked for a tag not defined in its tag settings.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(o => o.activeSelf && o.tag == tag).ToArray(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	}

	public class Component
	{
		public GameObject gameObject;
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Time.time + time)); }
		internal void Call(string method) { GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null); }
	}

	public static class Engine
	{
		internal static List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();

		// One frame of the given real seconds: Start before a script's first Update, then Update, the Invokes due, OnGUI.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in Running()) { if (!b.started) { b.started = true; b.Call("Start"); } b.Call("Update"); }
			var due = invokes.Where(i => i.at <= Time.time).ToList();
			invokes.RemoveAll(due.Contains);
			foreach (var i in due) i.target.Call(i.method);
			// OnGUI runs once per frame here; Unity can call it several times a frame, once for
			// each GUI event such as layout and repaint.
			foreach (var b in Running()) b.Call("OnGUI");
		}

		static List<MonoBehaviour> Running() { return GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.TryGetValue(key, out var v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static Action<int> sceneLoader; // the host builds scene i here
		public static void LoadLevel(int index)
		{
			GameObject.all.Clear();
			Engine.invokes.Clear();
			loadedLevel = index;
			sceneLoader?.Invoke(index);
		}
	}

	/// <summary>
	/// time is a writable field here, while Unity's Time.time is read-only.
	/// </summary>
	public static class Time { public static float timeScale = 1, deltaTime, time; }
	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }
	public static class Screen { public static int width = 800, height = 480; }
	public record struct Rect(float x, float y, float width, float height);
	public class Texture2D { public int width, height; public Texture2D(int width, int height) { this.width = width; this.height = height; } }
	public class Sprite { }

	// The renderer is not rebuilt: DrawTexture keeps the last rectangle it was given.
	public static class GUI { public static Rect lastDrawn; public static void DrawTexture(Rect position, Texture2D image) { lastDrawn = position; } }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
	public class Slider : Behaviour { public float value; }
	public class Button : Behaviour { }
	public class Image : Behaviour { public Sprite sprite; }
}

namespace UnityEngine.Advertisements { }
