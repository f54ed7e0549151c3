// A plain stand-in for the Unity 4 engine that lets the game's scripts run here: Unity's names for only the members
// that src/ and the start call. Nothing is drawn or heard: a sound prints its clip's name. Engine, at the bottom, is
// the host's side that Unity keeps to itself: the scene's objects, the frames, a plain physics step and the scene loader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion { }

	public record struct Rect(float x, float y, float width, float height);

	public enum KeyCode { Escape = 27 }

	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public class ExecuteInEditMode : Attribute { }

	public class Object
	{
		public string name;

		// A copy of a prefab goes into the scene with its children, and a field that pointed into the original
		// points at the matching part of the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, null, copies);
			copy.name += "(Clone)";
			foreach (Component c in copies.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object match)) f.SetValue(c, match);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Skip(1))
				copy.components.Add((Component)(copies[c] = (Component)c.MemberwiseClone()));
			foreach (Transform child in original.transform) Copy(child.gameObject, copy.transform, copies);
			return copy;
		}

		public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

		public static void DontDestroyOnLoad(Object target)
		{
			var g = (GameObject)target;
			g.kept = true;
			foreach (Transform child in g.transform) DontDestroyOnLoad(child.gameObject);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// Reaches the method of that name that any of the object's components declares, private ones too.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) Engine.Send(c, methodName, value);
		}

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Camera camera => gameObject.GetComponent<Camera>();
		public Rigidbody2D rigidbody2D => gameObject.GetComponent<Rigidbody2D>();
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.Resume(c);
			return c;
		}

		public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 worldPosition;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get => worldPosition;
			set { foreach (Transform child in children) child.position += value - worldPosition; worldPosition = value; }
		}

		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	// An orthographic camera over the whole Screen.
	public class Camera : Component
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		float pixelsPerUnit => Screen.height / (2 * orthographicSize);

		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3((p.x - Screen.width / 2f) / pixelsPerUnit, (p.y - Screen.height / 2f) / pixelsPerUnit, p.z);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x * pixelsPerUnit + Screen.width / 2f, d.y * pixelsPerUnit + Screen.height / 2f, d.z);
		}
	}

	public class Rigidbody2D : Component { public Vector2 velocity; }

	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;
	}

	public class Collision2D { public GameObject gameObject; }

	public class TextMesh : Component { public string text; }

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound " + clip.name);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	// Set by whatever drives the frames; a key is down for the one frame that it is set in.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static KeyCode? keyDown;
		public static bool GetKeyDown(KeyCode key) => keyDown == key;
	}

	// Kept in a plain text file, a "key<TAB>value" line each, so that progress outlasts the program.
	public static class PlayerPrefs
	{
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static string path
		{
			get => file;
			set { file = value; values = null; }
		}

		static Dictionary<string, int> all => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => all.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			all[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) => Engine.nextScene = name;
		public static void Quit() => Engine.quit = true;
	}

	// What Unity does between the scripts, driven by the host (example/).
	public static class Engine
	{
		public const float timeStep = 0.02f, gravity = 9.81f, touching = 0.01f;
		// Builds the named scene's objects: the part of Unity's scene files.
		public static Action<string> loadScene;
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static bool quit;
		internal static string nextScene;
		internal static readonly List<GameObject> destroyed = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static float time;

		internal static IEnumerable<GameObject> Active() => scene.Where(g => g.activeSelf);

		// Takes an object and its children out of the scene: a prefab, or what was destroyed.
		public static void Remove(GameObject g)
		{
			scene.Remove(g);
			foreach (Transform child in g.transform) Remove(child.gameObject);
		}

		// One frame: Start, the input that the host passes on, Update, physics, coroutines, LateUpdate, then
		// what was destroyed leaves and a loaded scene replaces the old one.
		public static void Frame(Action input = null)
		{
			time += timeStep;
			GameObject[] active = Active().ToArray();
			MonoBehaviour[] behaviours = active.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			input?.Invoke();
			foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeSelf)) Send(b, "Update");
			Physics(active);
			foreach (Coroutine c in coroutines.Where(c => c.resumeAt <= time + timeStep / 2).ToArray()) Resume(c);
			foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject.activeSelf)) Send(b, "LateUpdate");
			destroyed.ForEach(Remove);
			destroyed.Clear();
			Input.keyDown = null;
			if (nextScene == null) return;
			scene.RemoveAll(g => !g.kept);
			Application.loadedLevelName = nextScene;
			nextScene = null;
			loadScene(Application.loadedLevelName);
		}

		internal static void Send(Component c, string message, object value = null)
		{
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
		}

		// Runs a coroutine to its next yield; a destroyed object's coroutines stop.
		internal static void Resume(Coroutine c)
		{
			coroutines.Remove(c);
			if (!scene.Contains(c.owner.gameObject) || !c.routine.MoveNext()) return;
			c.resumeAt = time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
			coroutines.Add(c);
		}

		// Bodies fall and come to rest on the top of a box below them; then the touching pairs get their messages.
		static void Physics(GameObject[] active)
		{
			Collider2D[] boxes = active.Where(g => g.activeSelf).Select(g => g.GetComponent<Collider2D>()).Where(b => b != null).ToArray();
			foreach (Collider2D body in boxes.Where(b => b.rigidbody2D != null).OrderBy(b => b.transform.position.y))
			{
				Rigidbody2D r = body.rigidbody2D;
				Vector3 p = body.transform.position;
				float half = body.size.y / 2;
				r.velocity.y -= gravity * timeStep;
				float y = p.y + r.velocity.y * timeStep;
				foreach (Collider2D b in boxes.Where(b => !b.isTrigger && b != body && Math.Abs(b.transform.position.x - p.x) < (b.size.x + body.size.x) / 2))
				{
					float top = b.transform.position.y + b.size.y / 2;
					if (top <= p.y - half + touching && top > y - half)
					{
						y = top + half;
						r.velocity = new Vector2(0, 0);
					}
				}
				body.transform.position = new Vector3(p.x, y, p.z);
			}
			foreach (Collider2D a in boxes.Where(a => !a.isTrigger))
				foreach (Collider2D b in boxes.Where(b => b != a && !b.isTrigger && (a.rigidbody2D ?? b.rigidbody2D) != null && Touch(a, b)))
					a.gameObject.SendMessage("OnCollisionStay2D", new Collision2D { gameObject = b.gameObject });
			foreach (Collider2D a in boxes.Where(a => a.isTrigger))
				foreach (Collider2D b in boxes.Where(b => b != a && b.rigidbody2D != null && Touch(a, b)))
					a.gameObject.SendMessage("OnTriggerStay2D", b);
		}

		static bool Touch(Collider2D a, Collider2D b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			return Math.Abs(d.x) <= (a.size.x + b.size.x) / 2 + touching && Math.Abs(d.y) <= (a.size.y + b.size.y) / 2 + touching;
		}
	}
}
