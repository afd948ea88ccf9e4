// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: a plain frame loop that runs the scripts'
// messages, coroutines, GUI taps, collisions and scene loads. It draws and plays nothing: the GUI keeps a list
// of what was drawn, and an AudioSource prints what it plays or stops.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal static readonly List<GameObject> doomed = new List<GameObject>();

		public Object(string name = null) { this.name = name; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var prefab = (GameObject)original;
			var clone = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var component in prefab.components)
				clone.components.Add(component.CopyFor(clone));
			Engine.Wake(clone);
			return clone;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { doomed.Add((GameObject)obj); }

		public override string ToString() => name;
	}

	// Art and sound are blanks, known by their names.
	public class Texture : Object { public Texture(string name) : base(name) { } }
	public class Material : Object { public Material(string name) : base(name) { } }
	public class AudioClip : Object { public AudioClip(string name) : base(name) { } }

	public class GameObject : Object
	{
		// The objects of the loaded scene, in the order the host made them.
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) : base(name)
		{
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		// The host's, as the editor adds components.
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public void SetActive(bool value) { activeSelf = value; }
		public static GameObject Find(string name) => scene.Find(o => o.activeSelf && o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => scene.Find(o => o.activeSelf && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		internal Component CopyFor(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs the named IEnumerator method to its first yield now, then once a frame after the Updates.
		public void StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)Send(methodName);
			if (routine.MoveNext())
				Engine.routines.Add((this, routine));
		}

		internal object Send(string message, params object[] args) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;

		// Along its own axes; only the yaw turns them, as the stand-in rotates about the up axis alone.
		public void Translate(float x, float y, float z)
		{
			float yaw = rotation.eulerAngles.y * MathF.PI / 180, sin = MathF.Sin(yaw), cos = MathF.Cos(yaw);
			position = new Vector3(position.x + x * cos + z * sin, position.y + y, position.z + z * cos - x * sin);
		}

		public void Rotate(float x, float y, float z) { rotation.eulerAngles.y = ((rotation.eulerAngles.y + y) % 360 + 360) % 360; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
	}

	// Kept as its Euler angles.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => default;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	// Known by name: the scripts use named colours only.
	public struct Color
	{
		readonly string name;
		Color(string name) { this.name = name; }
		public static Color black => new Color("black");
		public static Color white => new Color("white");
		public static Color red => new Color("red");
		public static Color green => new Color("green");
		public static Color cyan => new Color("cyan");
		public override string ToString() => name;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();
		public static int Range(int min, int max) => source.Next(min, max);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	// Kept in a file, so that values outlive the program.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Read() =>
			File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();

		static void Write(string key, string value)
		{
			var values = Read();
			values[key] = value;
			File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static bool HasKey(string key) => Read().ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;
		public static float GetFloat(string key) => Read().TryGetValue(key, out var value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;
		public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		// The host's: takes the object out of the scene and holds it under its name.
		public static void Add(GameObject prefab)
		{
			GameObject.scene.Remove(prefab);
			prefabs[prefab.name] = prefab;
		}

		public static Object Load(string path) => prefabs[path];
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static Vector2? tap;
		// What the last frame drew, each item once with the colour it was last drawn in.
		public static readonly List<(string what, string style, Color color, Rect rect)> drawn = new List<(string, string, Color, Rect)>();

		static void Draw(string what, Rect position, GUIStyle style)
		{
			int i = drawn.FindIndex(item => item.what == what && item.style == style.name);
			if (i < 0)
				drawn.Add((what, style.name, color, position));
			else
				drawn[i] = (what, style.name, color, position);
		}

		public static void Label(Rect position, string text, GUIStyle style) { Draw("label \"" + text.Replace("\n", "\\n") + "\"", position, style); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Draw("label " + image, position, style); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Draw("label " + content.image + " \"" + content.text + "\"", position, style); }

		// True when this frame's tap lies in it; the tap is then used up.
		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Draw("button " + image, position, style);
			if (tap == null || !position.Contains(tap.Value))
				return false;
			tap = null;
			return true;
		}
	}

	// A phone held sideways.
	public static class Screen
	{
		public const int width = 1280, height = 720;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static KeyCode? held;
		public static bool finger;
		public static bool GetKey(KeyCode key) => held == key;
		public static bool GetMouseButton(int button) => finger;
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Say("plays " + clip);
		}

		public void Stop()
		{
			if (isPlaying)
				Say("stops " + clip);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) { Say("plays " + clip + " once"); }

		void Say(string what) { Console.WriteLine(gameObject.name + " " + what + " at volume " + volume); }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	// Two objects with one touch when they come within half a unit.
	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public static class Application
	{
		internal static string next;
		public static void LoadLevel(string name) { next = name; }
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.ended = "quit";
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}

	// The host's side of the stand-in: the scenes it can build, and the frames.
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		// "quit", or the name of a loaded scene that the host doesn't hold; null while the game runs.
		public static string ended;
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		static readonly HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();

		public static void Load(string name)
		{
			foreach (var o in GameObject.scene.ToArray())
				Kill(o);
			contacts.Clear();
			Time.timeSinceLevelLoad = 0;
			ended = null;
			Console.WriteLine("load scene " + name);
			if (!scenes.TryGetValue(name, out var build))
			{
				ended = name;
				return;
			}
			build();
			foreach (var o in GameObject.scene.ToArray())
				Wake(o);
		}

		internal static void Wake(GameObject o)
		{
			foreach (var script in o.components.OfType<MonoBehaviour>())
			{
				script.Send("Awake");
				if (script.enabled)
					script.Send("OnEnable");
			}
		}

		static void Kill(GameObject o)
		{
			foreach (var script in o.components.OfType<MonoBehaviour>())
			{
				if (script.enabled)
					script.Send("OnDisable");
				script.Send("OnDestroy");
			}
			routines.RemoveAll(r => r.owner.gameObject == o);
			GameObject.scene.Remove(o);
		}

		// Sends the message to each enabled script of each active object, as it stands when its turn comes,
		// after the script's Start if that hasn't run yet.
		static void Run(string message)
		{
			foreach (var o in GameObject.scene.ToArray())
				foreach (var script in o.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!o.activeSelf || !script.enabled)
						continue;
					if (!script.started)
					{
						script.started = true;
						script.Send("Start");
					}
					if (message != null)
						script.Send(message);
				}
		}

		public static void Frame(float step)
		{
			Time.deltaTime = step * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Run(null);

			var bodies = GameObject.scene.Where(o => o.activeSelf && o.GetComponent<Collider>() != null).ToArray();
			foreach (var a in bodies)
				foreach (var b in bodies)
				{
					if (a == b || Vector3.Distance(a.transform.position, b.transform.position) > 0.5f)
						contacts.Remove((a, b));
					else if (contacts.Add((a, b)))
						foreach (var script in a.components.OfType<MonoBehaviour>())
							script.Send("OnCollisionEnter", new Collision { gameObject = b });
				}

			Run("Update");
			foreach (var (owner, routine) in routines.ToArray())
				if (owner.gameObject.activeSelf && !routine.MoveNext())
					routines.Remove((owner, routine));

			// A tap gets a pass of its own, as Unity's input events do; the screen is the pass after it.
			if (GUI.tap != null)
				Run("OnGUI");
			GUI.tap = null;
			GUI.drawn.Clear();
			Run("OnGUI");

			foreach (var o in Object.doomed)
				Kill(o);
			Object.doomed.Clear();
			if (Application.next != null)
			{
				var name = Application.next;
				Application.next = null;
				Load(name);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}
