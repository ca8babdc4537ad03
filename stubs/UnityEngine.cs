// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which is not rebuilt here: only the
// members that the game's scripts call, plus the engine's own part that tests and the example drive:
// scenes, frames, the Awake/Start/Update messages, SendMessage, coroutines in scaled game time and
// PlayerPrefs kept in PlayerPrefs.txt. Drawing, sound and animation only keep what they are given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance(Vector3 a, Vector3 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Color
	{
		public static Color blue;
	}

	public class Object
	{
		/// <summary>
		/// Messages reach methods whether public or not.
		/// </summary>
		internal const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// Copies a GameObject with its components; the copy is woken at once.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject from = (GameObject)original, copy = new GameObject(from.name + "(Clone)");
			copy.components.Clear();
			foreach (Component c in from.components) {
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform = copy.GetComponent<Transform>();
			GameObject.Wake();
			return copy;
		}

		public static void Destroy(Object obj) {
			GameObject go = (GameObject)obj;
			go.destroyed = true;
			GameObject.all.Remove(go);
		}

		public static void DontDestroyOnLoad(Object obj) {
			((GameObject)obj).kept = true;
		}

		/// <summary>
		/// The components of type T on objects that are active in the scene, in creation order.
		/// </summary>
		public static T[] FindObjectsOfType<T>() {
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal static bool building;
		internal List<Component> components = new List<Component>();
		internal bool destroyed, kept;
		private bool active = true;
		public Transform transform;

		public GameObject(string name = "GameObject") {
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
			Wake();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Wake();
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Finds an object by name, inactive ones too, as a reference set in the editor would.
		/// </summary>
		public static GameObject Find(string name) {
			return all.FirstOrDefault(g => g.name == name);
		}

		/// <summary>
		/// Calls the method on each component that has it, public or not, with the value if it takes one.
		/// </summary>
		public void SendMessage(string method, object value = null) {
			foreach (Component c in components.ToList()) {
				MethodInfo m = c.GetType().GetMethod(method, any);
				if (m == null)
					continue;
				ParameterInfo[] p = m.GetParameters();
				m.Invoke(c, p.Length == 0 ? null : new object[] { Convert.ChangeType(value, p[0].ParameterType) });
			}
		}

		/// <summary>
		/// Sends Awake once to each behaviour on an active object, but never while a scene is built.
		/// </summary>
		internal static void Wake() {
			if (building)
				return;
			foreach (GameObject g in all.ToList()) {
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
					if (!b.awoken && g.activeInHierarchy) {
						b.awoken = true;
						b.Message("Awake");
					}
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent;
		public void SetParent(Transform parent) { this.parent = parent; }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal void Message(string method) {
			MethodInfo m = GetType().GetMethod(method, any, Type.EmptyTypes);
			if (m != null)
				m.Invoke(this, null);
		}

		/// <summary>
		/// Runs the named method to its first yield; each frame moves it on.
		/// </summary>
		public void StartCoroutine(string method) {
			IEnumerator routine = (IEnumerator)GetType().GetMethod(method, any).Invoke(this, null);
			Application.Step(this, routine);
		}

		public static void print(object message) {
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Application
	{
		/// <summary>
		/// Scene name to the builder that creates its objects and sets their fields as the editor would.
		/// </summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static string pending;
		private static double now;
		private static List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();

		/// <summary>
		/// Drops every object not kept, builds the scene, then wakes the new objects.
		/// </summary>
		public static void LoadLevel(string name) {
			foreach (GameObject g in GameObject.all.Where(g => !g.kept).ToList())
				Object.Destroy(g);
			GameObject.building = true;
			scenes[name]();
			GameObject.building = false;
			GameObject.Wake();
		}

		/// <summary>
		/// Loads the scene at the start of the next frame.
		/// </summary>
		public static void LoadLevelAsync(string name) {
			pending = name;
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((owner, routine, now + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		/// <summary>
		/// Runs one frame of the given seconds: Start and Update on active behaviours, then coroutines,
		/// whose waits count game time scaled by Time.timeScale.
		/// </summary>
		public static void Frame(float seconds) {
			if (pending != null) {
				string name = pending;
				pending = null;
				LoadLevel(name);
			}
			now += seconds * Time.timeScale;
			var waiting = routines.ToList();
			routines.Clear();
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (!b.gameObject.activeInHierarchy)
					continue;
				if (!b.started) {
					b.started = true;
					b.Message("Start");
				}
				b.Message("Update");
			}
			foreach (var r in waiting) {
				if (!r.owner.gameObject.activeInHierarchy)
					continue;
				if (now + 1e-6 < r.until)
					routines.Add(r);
				else
					Step(r.owner, r.routine);
			}
		}
	}

	public static class PlayerPrefs
	{
		private const string file = "PlayerPrefs.txt";

		private static Dictionary<string, string> Read() {
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(kv => kv[0], kv => kv[1]) : new Dictionary<string, string>();
		}

		public static void SetString(string key, string value) {
			Dictionary<string, string> keys = Read();
			keys[key] = value;
			File.WriteAllLines(file, keys.Select(kv => kv.Key + "\t" + kv.Value));
		}

		public static string GetString(string key) {
			string value;
			return Read().TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static int GetInt(string key) { int value; return int.TryParse(GetString(key), out value) ? value : 0; }
		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static void DeleteAll() { File.Delete(file); }
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
	}

	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Animator : Behaviour
	{
		public string state;
		public void Play(string state) { this.state = state; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { }
	}

	public class ContextMenuAttribute : Attribute
	{
		public ContextMenuAttribute(string name) { }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		public bool isOn;
	}
}
