// Stand-in for the Unity engine's core (UnityEngine): objects, components, transforms, the small
// value types and the services that write to standard output. Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Unity clones any Object, components included; this stub casts to GameObject, so anything
		/// else throws InvalidCastException.
		/// </summary>
		public static Object Instantiate(Object original) {
			return Runtime.Instantiate((GameObject)original);
		}

		public static void Destroy(Object obj) {
			Runtime.Destroy(obj);
		}

		public static void DestroyImmediate(Object obj) {
			Runtime.Destroy(obj);
		}

		internal Object ShallowCopy() {
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object {
		internal bool active = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			// Unity gives a new GameObject a plain Transform, but here every object gets a
			// RectTransform.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
			if (value) {
				Runtime.Wake(this);
			}
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			// The engine's own components come with the objects that use them; the project's
			// MonoBehaviours only where the scene or a prefab places them.
			if (typeof(MonoBehaviour).IsAssignableFrom(typeof(T))) {
				return default(T);
			}
			// Unity returns null for an absent component, but here any type other than a
			// MonoBehaviour is created and attached on first request.
			return (T)(object)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Runtime.Wake(this);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Runtime.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		private Transform mParent;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// Unlike Unity's property, this field keeps values as set rather than wrapping them into 0
		/// to 360, so -25 reads back as -25, and rotation ignores the parents.
		/// </summary>
		public Vector3 eulerAngles;

		public Transform parent { get { return mParent; } }
		public int childCount { get { return children.Count; } }

		public Quaternion rotation {
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		/// A name finds a direct child; a path with '/' walks down, as in Unity.
		public Transform Find(string path) {
			Transform crr = this;
			foreach (string part in path.Split('/')) {
				crr = crr.children.Find(c => c.gameObject.name == part);
				if (crr == null) {
					return null;
				}
			}
			return crr;
		}

		/// <summary>
		/// worldPositionStays is ignored: unlike Unity, no local values are changed to keep the
		/// world pose.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays = true) {
			if (mParent != null) {
				mParent.children.Remove(this);
			} else {
				Runtime.roots.Remove(gameObject);
			}
			mParent = parent;
			if (parent != null) {
				parent.children.Add(this);
			} else {
				Runtime.roots.Add(gameObject);
			}
			Runtime.Wake(gameObject);
		}

		public void SetSiblingIndex(int index) {
			List<Transform> list = mParent.children;
			list.Remove(this);
			list.Insert(Math.Min(Math.Max(index, 0), list.Count), this);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public void Set(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Unity clamps t to 0..1, but this stub does not, so t = 2 goes past b.
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	/// Kept as its euler angles: the game only turns objects about one axis.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion { eulerAngles = euler };
		}
	}

	public struct Rect {
		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf {
		public static int FloorToInt(float f) {
			return (int)Math.Floor(f);
		}
	}

	/// Seeded by the setting RANDOM_SEED when it is given, so that a run can be repeated.
	public static class Random {
		private static System.Random rnd = int.TryParse(Environment.GetEnvironmentVariable("RANDOM_SEED"), out int seed) ? new System.Random(seed) : new System.Random();

		public static int Range(int min, int max) {
			return min >= max ? min : rnd.Next(min, max);
		}
	}

	public static class Time {
		public static float timeScale = 1;
	}

	/// A fixed stand-in screen, a phone held upright.
	public static class Screen {
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;
		public float aspect = (float)Screen.width / Screen.height;
	}

	public class AudioSource : Behaviour {
		public void Play() {
			if (enabled) {
				Debug.Log("play " + gameObject.name);
			}
		}
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool blocksRaycasts = true;
	}

	public class Collider2D : Behaviour {
	}

	public static class Debug {
		public static void Log(object message) {
			Runtime.Log(message == null ? "Null" : message.ToString());
		}
	}

	public static class Application {
		public static void OpenURL(string url) {
			Debug.Log("open url: " + url);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {
	}

	public class YieldInstruction {
	}

	public class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float until = -1;
		internal WWW www;
		internal int frame;
		internal bool endOfFrame;
		internal bool done;
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame : YieldInstruction {
	}
}

namespace UnityEngine.iOS {

	public class LocalNotification {
		public DateTime fireDate;
		public string alertBody;
	}

	public static class NotificationServices {
		public static void ScheduleLocalNotification(LocalNotification notification) {
			Debug.Log("notification at " + notification.fireDate.ToString("u") + ": " + notification.alertBody);
		}
	}
}
