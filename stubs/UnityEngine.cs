// Stand-in for the Unity engine (namespace UnityEngine): not the engine, only the members that the main menu
// and the example host use, doing their work in a plain .NET process. The scene is a list of game objects;
// the host plays the Unity player's part: it sends Awake and Update, holds keys and runs the due repeating calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class GameObject : Object {
		static readonly List<GameObject> scene = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		public string tag;
		public bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => GetComponent<Transform>();
		public Renderer renderer => GetComponent<Renderer>();

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Matches inactive objects too, unlike Unity, whose GameObject.Find returns only active
		/// ones.
		/// </summary>
		public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag).ToArray();
		internal static void Remove(GameObject obj) => scene.Remove(obj);

		// Calls the method of that name, private ones too, on each script of this object.
		public void SendMessage(string method) {
			// A method that no script has is skipped silently, unlike Unity, whose default
			// SendMessage logs an error when there is no receiver.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				script.Call(method);
		}
	}

	public class MonoBehaviour : Component {
		class Repeating { public string method; public float due, rate; }
		readonly List<Repeating> repeating = new List<Repeating>();

		/// <summary>
		/// Removes the object from the scene list at once, unlike Unity, which destroys it after
		/// the current Update loop.
		/// </summary>
		public static void Destroy(GameObject obj) => GameObject.Remove(obj);

		internal void Call(string method) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		public void InvokeRepeating(string method, float delay, float rate) =>
			repeating.Add(new Repeating { method = method, due = Time.realtimeSinceStartup + delay, rate = rate });

		public void CancelInvoke(string method) => repeating.RemoveAll(r => r.method == method);

		// For the host: runs the repeating calls that are due, once each this frame.
		public void RunDueInvokes() {
			foreach (Repeating r in repeating.Where(r => r.due <= Time.realtimeSinceStartup).ToList()) {
				r.due = Time.realtimeSinceStartup + r.rate;
				Call(r.method);
			}
		}
	}

	public class Transform : Component {
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Material : Object { }

	public class Renderer : Component {
		public Material material;
	}

	public class AudioSource : Component {
		public float time;
	}

	public class Texture2D : Object {
		readonly byte[] png;
		public Texture2D(byte[] png) { this.png = png; }
		public byte[] EncodeToPNG() => png;
	}

	public static class Resources {
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			return File.Exists(file) ? new Texture2D(File.ReadAllBytes(file)) : null;
		}
	}

	// Saved in PlayerPrefs.txt in the working directory, one key=value a line, on Save.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : string.Empty;
		public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static void SetString(string key, string value) => Prefs[key] = value;
		public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));

		public static void DeleteAll() {
			prefs = new Dictionary<string, string>();
			File.Delete(file);
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed 800 by 480 screen, unlike Unity, where these give the real screen size.
		/// </summary>
		public static int width => 800;
		public static int height => 480;
	}

	public static class Time {
		public static float timeScale = 1;
		public static float realtimeSinceStartup => (float)(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalSeconds;
	}

	public enum KeyCode { Escape }

	public static class Input {
		// The keys that the host holds down this frame.
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Application {
		public static string persistentDataPath => Directory.GetCurrentDirectory();
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		/// <summary>
		/// Only prints the scene name, unlike Unity, which loads that scene.
		/// </summary>
		public static void LoadLevel(string name) => Console.WriteLine("LoadLevel " + name);
	}
}
