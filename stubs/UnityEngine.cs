// Stand-in for the Unity engine, the host program, which is not rebuilt here: only the members that the scripts call,
// and the small player loop (Player) that a host drives: its list of scenes, one frame, a key press.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		/// <summary>
		/// Only a GameObject can be destroyed here; passing a component throws
		/// InvalidCastException, whereas Unity also destroys components.
		/// </summary>
		public static void Destroy (Object obj) { Player.destroyed.Add((GameObject)obj); }
		public static void DontDestroyOnLoad (Object target) { Player.kept.Add((GameObject)target); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T> () => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.MoveNext())
				Player.coroutines.Add(coroutine);
			return coroutine;
		}
		public static void print (object message) { Console.WriteLine(message); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Transform transform;
		public AudioSource audio => GetComponent<AudioSource>();
		List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Player.objects.Add(this);
		}
		public T AddComponent<T> () where T : Component, new() {
			// Awake runs at the next Begin in this stub, not during AddComponent as in Unity for
			// an active object.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T> () => GetComponents<T>().FirstOrDefault();
		public T[] GetComponents<T> () => components.OfType<T>().ToArray();
		/// <summary>
		/// Only the flag changes here: no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
				received |= Player.Call(script, methodName, value);
			if (!received)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
		public static GameObject Find (string name) => Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Transform : Component {
		public Vector3 position;
		Vector3 angles;
		public Vector3 localEulerAngles {
			get => angles;
			set => angles = new Vector3((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360);
		}
		public Transform parent;
		public Transform root => parent == null ? this : parent.root;
		public void Rotate (float xAngle, float yAngle, float zAngle) { localEulerAngles = localEulerAngles + new Vector3(xAngle, yAngle, zAngle); }
		public void Translate (Vector3 translation) { position = position + translation; }
		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Vector3 d = position - point;
			System.Numerics.Vector3 turned = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(d.x, d.y, d.z),
				System.Numerics.Quaternion.CreateFromAxisAngle(new System.Numerics.Vector3(axis.x, axis.y, axis.z), angle * MathF.PI / 180));
			position = point + new Vector3(turned.X, turned.Y, turned.Z);
			// The rotation is added to the Euler angles component-wise, which agrees with Unity
			// only for rotations about a single coordinate axis such as up.
			localEulerAngles = localEulerAngles + axis * angle;
		}
	}

	public class Collider : Component {
	}

	public class WheelCollider : Collider {
		public float steerAngle, rpm, brakeTorque;
	}

	public class AudioSource : Behaviour {
		public void Play () { Console.WriteLine("(sound) " + gameObject.name); }
	}

	public struct Vector2 {
		public float x, y;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Each frame is a fixed 1/30 s scaled by timeScale here, while Unity measures the real
		/// frame time.
		/// </summary>
		public static float deltaTime => timeScale / 30;
	}

	public static class PlayerPrefs {
		public static SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		/// <summary>
		/// Values live in memory for the process only, unlike Unity, which saves them between runs.
		/// </summary>
		public static int GetInt (string key) => values.GetValueOrDefault(key);
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void DeleteAll () { values.Clear(); }
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;
		public static void LoadLevel (int index) { Player.load = index; }
		public static void LoadLevel (string name) {
			int index = Array.FindIndex(Player.scenes, scene => scene.name == name);
			if (index < 0)
				Console.WriteLine("Scene '" + name + "' couldn't be loaded: it is not in the list of scenes");
			else
				LoadLevel(index);
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		internal static KeyCode down;
		public static bool GetKeyDown (KeyCode key) => key == down;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait;
		internal bool MoveNext () {
			if (!routine.MoveNext())
				return false;
			// Only WaitForSeconds delays; any other yielded value, including a nested coroutine,
			// resumes on the next frame, whereas Unity waits for a nested coroutine to finish.
			wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}
	}

	// What the host drives: its scenes in build order, and one frame at a time, with a key held down in it or none.
	public static class Player {
		public static (string name, Action build)[] scenes;
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> kept = new List<GameObject>(), destroyed = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int load = -1;

		static MonoBehaviour[] Scripts () => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();

		static bool Under (GameObject o, List<GameObject> roots) => roots.Contains(o) || o.transform.parent != null && Under(o.transform.parent.gameObject, roots);

		internal static bool Call (MonoBehaviour script, string methodName, object value = null) {
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			return method != null;
		}

		static void Begin () {
			foreach (MonoBehaviour script in Scripts())
				if (!script.awake && script.gameObject.activeInHierarchy) {
					script.awake = true;
					Call(script, "Awake");
				}
			foreach (MonoBehaviour script in Scripts())
				if (!script.started && script.isActiveAndEnabled) {
					script.started = true;
					Call(script, "Start");
				}
		}

		public static void Frame (KeyCode key = KeyCode.None) {
			Input.down = key;
			Begin();
			foreach (MonoBehaviour script in Scripts())
				if (script.started && script.isActiveAndEnabled)
					Call(script, "Update");
			Input.down = KeyCode.None;
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				GameObject owner = coroutine.owner.gameObject;
				if (!objects.Contains(owner) || !owner.activeInHierarchy)
					coroutines.Remove(coroutine);
				else if ((coroutine.wait -= Time.deltaTime) <= 0 && !coroutine.MoveNext())
					coroutines.Remove(coroutine);
			}
			objects.RemoveAll(o => Under(o, destroyed));
			destroyed.Clear();
			if (load >= 0) {
				objects.RemoveAll(o => !Under(o, kept));
				Application.loadedLevel = load;
				Application.loadedLevelName = scenes[load].name;
				load = -1;
				Console.WriteLine("(scene) " + Application.loadedLevelName);
				scenes[Application.loadedLevel].build();
				Begin();
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Button : Behaviour {
		public bool interactable = true;
		public Action onClick;
	}

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		float fill = 1;
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}
}
