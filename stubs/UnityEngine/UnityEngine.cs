// Stand-in for the Unity engine (its 4.x script API), which is not on these machines: only the
// members that the scripts in src/, the start in play/ and the tests call, doing their work in
// plain C#. Not Unity: no rendering, no editor; the GUI is drawn as lines of text (see Host).
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>Puts a copy named name(Clone) into the scene, its components' public fields
		/// copied and its renderer given a material of its own.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name + "(Clone)");
			copy.tag = from.tag;
			copy.layer = from.layer;
			copy.transform.position = position;
			foreach(Component part in from.components) {
				if(part is Transform) {
					continue;
				}
				Component made = copy.Add(part.GetType());
				foreach(FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					field.SetValue(made, field.GetValue(part));
				}
				Renderer look = made as Renderer;
				if(look != null) {
					look.material = new Material { mainTexture = look.material.mainTexture };
				}
			}
			return copy;
		}

		public static void Destroy(Object obj) {
			DestroyImmediate(obj);
		}

		public static void DestroyImmediate(Object obj) {
			if(obj is GameObject go) {
				Host.scene.Remove(go);
			} else if(obj is Component part) {
				part.gameObject.components.Remove(part);
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			Host.scene.Add(this);
		}

		internal Component Add(System.Type type) {
			Component part = (Component)System.Activator.CreateInstance(type);
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T AddComponent<T>() where T : Component {
			return (T)Add(typeof(T));
		}

		public Component GetComponent(System.Type type) {
			return components.Find(part => type.IsInstanceOfType(part));
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public static GameObject Find(string name) {
			return Host.scene.Find(go => go.name == name);
		}

		public static GameObject FindWithTag(string tag) {
			return Host.scene.Find(go => go.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public Component GetComponent(System.Type type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>Its Start, Update and OnGUI, private or not, are called by Host.Frame.</summary>
	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);

		public void LookAt(Transform target) {
			forward = target.position - position;
			forward.Normalize();
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }

		public void Normalize() {
			float length = magnitude;
			this = length > 1E-05f ? this * (1 / length) : new Vector3();
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;

		public static int CeilToInt(float f) { return (int)System.Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
	}

	public static class Random {
		static System.Random numbers = new System.Random();

		/// <summary>From min up to but not including max; min when max is not above it.</summary>
		public static int Range(int min, int max) {
			return max > min ? numbers.Next(min, max) : min;
		}

		/// <summary>From min up to and including max.</summary>
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		public static float value { get { return numbers.Next(0x1000001) / (float)0x1000000; } }
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) {
			System.Console.Error.WriteLine(message);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}

		public static int GetInt(string key) {
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}
	}

	public static class Application {
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) {
			Host.pending = index;
		}
	}

	public enum KeyCode { Space }

	public static class Input {
		public static bool GetKey(KeyCode key) {
			return key == KeyCode.Space && Host.space;
		}
	}

	/// <summary>A name: blank placeholders stand for the art.</summary>
	public class Texture : Object { }
	public class GUISkin : Object { }
	public class Material : Object { public Texture mainTexture; }
	public class Renderer : Component { public Material material; }
	public class Camera : Component { public Color backgroundColor; }
	public class GUIText : Component { public string text; }
	public class GUITexture : Component { public Texture texture; }

	public static class GUI {
		public static GUISkin skin;

		public static void Label(Rect position, string text) {
			Host.Screen.Add(text);
		}

		public static void Label(Rect position, Texture image) {
			Host.Screen.Add("<" + image.name + ">");
		}

		/// <summary>Numbered on the screen in draw order; true in the frame that clicks that number.</summary>
		public static bool Button(Rect position, string text) {
			Host.buttons++;
			Host.Screen.Add("[" + Host.buttons + "] " + text);
			return Host.buttons == Host.click;
		}
	}

	public class Collider : Component { }
	public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }
	public class SphereCollider : Collider { public float radius = 0.5f; }

	public struct RaycastHit {
		public Vector3 point;
	}

	public struct LayerMask {
		int mask;

		public static implicit operator int(LayerMask layers) { return layers.mask; }
		public static implicit operator LayerMask(int mask) { return new LayerMask { mask = mask }; }
	}

	public static class Physics {
		/// <summary>Hits the nearest box or sphere collider, centred on its object, in front of
		/// origin and on a layer in layerMask.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			bool found = false;
			direction.Normalize();
			foreach(GameObject go in Host.scene) {
				if((layerMask & (1 << go.layer)) == 0) {
					continue;
				}
				foreach(Component part in go.components) {
					float distance = Distance(part, origin - go.transform.position, direction);
					if(distance >= 0 && distance <= maxDistance) {
						maxDistance = distance;
						hitInfo.point = origin + direction * distance;
						found = true;
					}
				}
			}
			return found;
		}

		// Distance along the ray to the collider's surface, from an origin taken relative to its
		// centre; negative when it is missed, behind or around the origin.
		static float Distance(Component part, Vector3 from, Vector3 direction) {
			BoxCollider box = part as BoxCollider;
			if(box != null) {
				float[] start = { from.x, from.y, from.z }, way = { direction.x, direction.y, direction.z }, half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for(int i = 0; i < 3; i++) {
					if(way[i] == 0) {
						if(System.Math.Abs(start[i]) > half[i]) {
							return -1;
						}
					} else {
						float a = (-half[i] - start[i]) / way[i], b = (half[i] - start[i]) / way[i];
						near = System.Math.Max(near, System.Math.Min(a, b));
						far = System.Math.Min(far, System.Math.Max(a, b));
					}
				}
				return near <= far ? near : -1;
			}
			SphereCollider ball = part as SphereCollider;
			if(ball != null) {
				float along = from.x * direction.x + from.y * direction.y + from.z * direction.z;
				float square = along * along - (from.x * from.x + from.y * from.y + from.z * from.z) + ball.radius * ball.radius;
				return square < 0 ? -1 : -along - (float)System.Math.Sqrt(square);
			}
			return -1;
		}
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public float drag;
		public Vector3 velocity;

		public void AddForce(Vector3 force) {
			velocity = velocity + force * (Host.step / mass);
		}

		internal void Move() {
			transform.position = transform.position + velocity * Host.step;
			velocity = velocity * System.Math.Max(0, 1 - drag * Host.step);
		}
	}

	/// <summary>The stand-in's side for the program that hosts the scripts: scenes registered by
	/// number, the frame loop, and the frame's screen as lines of text.</summary>
	public static class Host {
		internal const float step = 0.02f;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static int click, buttons, pending = -1;
		internal static bool space;
		static Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();

		/// <summary>What the last frame showed, in draw order.</summary>
		public static readonly List<string> Screen = new List<string>();

		public static void Register(int index, System.Action build) {
			scenes[index] = build;
		}

		/// <summary>Takes an object out of the scene, to be cloned: Find does not see it and its
		/// scripts do not run.</summary>
		public static GameObject Prefab(GameObject go) {
			scene.Remove(go);
			return go;
		}

		/// <summary>Runs one frame at the given time, with button number click (0 for none)
		/// clicked and the space key held or not.</summary>
		public static void Frame(float time, int click, bool space) {
			Time.time = time;
			Host.click = click;
			Host.space = space;
			buttons = 0;
			Screen.Clear();
			List<MonoBehaviour> fresh;
			while((fresh = All<MonoBehaviour>().FindAll(script => !script.started)).Count > 0) {
				foreach(MonoBehaviour script in fresh) {
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach(MonoBehaviour script in All<MonoBehaviour>()) {
				Call(script, "Update");
			}
			foreach(Rigidbody body in All<Rigidbody>()) {
				body.Move();
			}
			foreach(Camera view in All<Camera>()) {
				Screen.Add("Background: " + view.backgroundColor);
			}
			List<string> names = new List<string>(), counts = new List<string>();
			foreach(Renderer look in All<Renderer>()) {
				names.Add(look.gameObject.name);
			}
			for(int i = 0; i < names.Count; i++) {
				if(names.IndexOf(names[i]) == i) {
					counts.Add(names[i] + " x" + names.FindAll(other => other == names[i]).Count);
				}
			}
			if(counts.Count > 0) {
				Screen.Add("Village: " + string.Join(", ", counts));
			}
			foreach(GUIText words in All<GUIText>()) {
				Screen.Add(words.text);
			}
			foreach(GUITexture picture in All<GUITexture>()) {
				Screen.Add("<" + picture.texture.name + ">");
			}
			foreach(MonoBehaviour script in All<MonoBehaviour>()) {
				Call(script, "OnGUI");
			}
			if(pending >= 0) {
				int index = pending;
				pending = -1;
				scene.Clear();
				scenes[index]();
			}
		}

		static List<T> All<T>() where T : Component {
			List<T> found = new List<T>();
			foreach(GameObject go in scene) {
				foreach(Component part in go.components) {
					if(part is T) {
						found.Add((T)part);
					}
				}
			}
			return found;
		}

		// Skips a script whose object or self was destroyed earlier in the frame.
		static void Call(MonoBehaviour script, string method) {
			if(scene.Contains(script.gameObject) && script.gameObject.components.Contains(script)) {
				MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(found != null) {
					found.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
				}
			}
		}
	}
}
