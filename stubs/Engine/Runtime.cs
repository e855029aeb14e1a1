// Stand-in for the Unity player loop: the scene (a plain text list of objects, not a Unity scene
// file), Awake/Start/Update, coroutines and tweens on virtual time, and the host-side API that the
// example and the tests use to tap, wait and read the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine {

	internal static class Runtime {
		internal const float FrameTime = 1f / 60f;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<DG.Tweening.Tweener> tweens = new List<DG.Tweening.Tweener>();
		internal static float time;
		internal static int frame;

		internal static void Log(string line) {
			Console.WriteLine(line);
			EngineStandIn.Host.Log.Add(line);
		}

		internal static void Reset() {
			roots.Clear();
			routines.Clear();
			tweens.Clear();
			time = 0;
			frame = 0;
			Time.timeScale = 1;
			PlayerPrefs.Reload();
		}

		internal static bool IsLive(GameObject go) {
			Transform t = go.transform;
			while (t.parent != null) {
				t = t.parent;
			}
			return roots.Contains(t.gameObject) && !go.destroyed;
		}

		internal static IEnumerable<T> All<T>(GameObject go) where T : Component {
			foreach (Component c in go.components.ToArray()) {
				if (c is T t) {
					yield return t;
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				foreach (T t in All<T>(child.gameObject)) {
					yield return t;
				}
			}
		}

		internal static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray()) {
				list.AddRange(All<MonoBehaviour>(root));
			}
			return list;
		}

		internal static void Send(object target, string method, params object[] args) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				Guard(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : args));
			}
		}

		/// As in Unity, a script's exception is logged and the frame goes on.
		internal static void Guard(Action action) {
			try {
				action();
			} catch (Exception e) {
				while (e is TargetInvocationException && e.InnerException != null) {
					e = e.InnerException;
				}
				EngineStandIn.Host.Errors.Add(e);
				Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		/// Awake for each behaviour that has just become live and active.
		internal static void Wake(GameObject go) {
			if (!IsLive(go) || !go.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour b in All<MonoBehaviour>(go)) {
				if (!b.awoken && b.gameObject.activeInHierarchy && !b.destroyed) {
					b.awoken = true;
					Send(b, "Awake");
				}
			}
		}

		internal static GameObject Instantiate(GameObject original) {
			GameObject copy = Clone(original);
			roots.Add(copy);
			Wake(copy);
			return copy;
		}

		private static GameObject Clone(GameObject original) {
			GameObject copy = new GameObject(original.name);
			copy.active = original.active;
			Transform t = original.transform;
			copy.transform.localScale = t.localScale;
			copy.transform.eulerAngles = t.eulerAngles;
			foreach (Component c in original.components) {
				if (c is Transform) {
					continue;
				}
				Component cc = (Component)c.ShallowCopy();
				cc.gameObject = copy;
				if (cc is MonoBehaviour mb) {
					mb.awoken = false;
					mb.started = false;
				}
				copy.components.Add(cc);
			}
			foreach (Transform child in t.children) {
				GameObject cc = Clone(child.gameObject);
				cc.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		internal static void Destroy(Object obj) {
			if (obj is GameObject go) {
				if (go.transform.parent != null) {
					go.transform.parent.children.Remove(go.transform);
				} else {
					roots.Remove(go);
				}
				foreach (Component c in All<Component>(go)) {
					c.destroyed = true;
					c.gameObject.destroyed = true;
				}
			} else if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done) {
				routines.Add(co);
			}
			return co;
		}

		private static void Step(Coroutine co) {
			co.endOfFrame = false;
			co.until = -1;
			co.www = null;
			bool more = false;
			Guard(() => more = co.routine.MoveNext());
			if (!more) {
				co.done = true;
				return;
			}
			object wait = co.routine.Current;
			co.frame = frame;
			if (wait is WaitForSeconds ws) {
				co.until = time + ws.seconds;
			} else if (wait is WaitForEndOfFrame) {
				co.endOfFrame = true;
			} else {
				co.www = wait as WWW;
			}
		}

		private static bool Ready(Coroutine co) {
			if (co.until >= 0) {
				return time >= co.until - 0.0001f;
			}
			return co.frame < frame && (co.www == null || co.www.isDone);
		}

		/// A request answered within two seconds takes no game time; past that, while it is under way,
		/// a frame takes its time for real, so that a server that does not answer reaches the game's
		/// own time-outs.
		internal static void Frame() {
			WWW[] pending = routines.Where(co => co.www != null && !co.www.isDone).Select(co => co.www).ToArray();
			if (pending.Length > 0) {
				double grace = 2 - pending.Min(w => w.age.Elapsed.TotalSeconds);
				System.Threading.Tasks.Task.WaitAll(pending.Select(w => w.task).ToArray(), TimeSpan.FromSeconds(Math.Max(grace, FrameTime)));
			}
			frame++;
			time += FrameTime * Time.timeScale;
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) {
					Send(b, "Update");
				}
			}
			foreach (Coroutine co in routines.ToArray()) {
				if (!co.done && !co.endOfFrame && !co.owner.destroyed && Ready(co)) {
					Step(co);
				}
			}
			foreach (DG.Tweening.Tweener tw in tweens.ToArray()) {
				tw.Advance(FrameTime * Time.timeScale);
			}
			foreach (Coroutine co in routines.ToArray()) {
				if (!co.done && co.endOfFrame && !co.owner.destroyed) {
					Step(co);
				}
			}
			routines.RemoveAll(co => co.done || co.owner.destroyed);
		}

		/// A script of the game or a component of the engine; the game's assembly is loaded from
		/// beside the binary when the host has not touched it yet.
		internal static Type FindType(string name) {
			IEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies()
				.Concat(Directory.GetFiles(AppContext.BaseDirectory, "*.dll").Select(Assembly.LoadFrom));
			foreach (Assembly a in assemblies) {
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) {
					return t;
				}
			}
			throw new InvalidOperationException("scene: unknown component " + name);
		}

		/// Builds the objects of a scene or prefab file: one object a line, children indented by
		/// two spaces under their parent, "*N" for N copies (named as Unity names duplicates),
		/// "[Type field=value ...]" for a component.
		internal static List<GameObject> Parse(string file) {
			List<GameObject> top = new List<GameObject>();
			List<(Component c, string field, string value)> fields = new List<(Component, string, string)>();
			List<(string line, int depth)> lines = new List<(string, int)>();
			foreach (string raw in File.ReadAllLines(file)) {
				string line = raw.TrimEnd();
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) {
					continue;
				}
				lines.Add((line.Trim(), (line.Length - line.TrimStart().Length) / 2));
			}
			Build(lines, 0, lines.Count, 0, null, top, fields);
			foreach ((Component c, string field, string value) in fields) {
				FieldInfo f = c.GetType().GetField(field);
				f.SetValue(c, ParseValue(f.FieldType, value, c.gameObject));
			}
			return top;
		}

		private static void Build(List<(string line, int depth)> lines, int from, int to, int depth, Transform parent, List<GameObject> top, List<(Component, string, string)> fields) {
			for (int i = from; i < to; i++) {
				if (lines[i].depth != depth) {
					continue;
				}
				int end = i + 1;
				while (end < to && lines[end].depth > depth) {
					end++;
				}
				string line = lines[i].line;
				int bracket = line.IndexOf('[');
				string head = bracket < 0 ? line : line.Substring(0, bracket);
				string[] words = head.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				int count = words.Length > 1 ? int.Parse(words[1].TrimStart('*')) : 1;
				for (int n = 0; n < count; n++) {
					GameObject go = new GameObject(n == 0 ? words[0] : words[0] + " (" + n + ")");
					if (parent != null) {
						go.transform.SetParent(parent, false);
					} else {
						top.Add(go);
					}
					for (int b = bracket; b >= 0; b = line.IndexOf('[', b + 1)) {
						string[] parts = line.Substring(b + 1, line.IndexOf(']', b) - b - 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
						Component c = go.AddComponent(FindType(parts[0]));
						foreach (string p in parts.Skip(1)) {
							fields.Add((c, p.Substring(0, p.IndexOf('=')), p.Substring(p.IndexOf('=') + 1)));
						}
					}
					Build(lines, i + 1, end, depth + 1, go.transform, top, fields);
				}
				i = end - 1;
			}
		}

		/// A number, a flag, an enum's name, "x,y" for a Vector2, or "." for a component of the same object.
		private static object ParseValue(Type type, string value, GameObject self) {
			if (type == typeof(Vector2)) {
				string[] xy = value.Split(',');
				return new Vector2(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture));
			}
			if (type.IsEnum) {
				return Enum.Parse(type, value);
			}
			if (typeof(Component).IsAssignableFrom(type)) {
				return self.components.Find(type.IsInstanceOfType) ?? self.AddComponent(type);
			}
			return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}

namespace EngineStandIn {

	/// The host's side: load the stand-in scene, run frames, tap and read what the screen shows.
	public static class Host {
		public static List<string> Log = new List<string>();
		public static List<Exception> Errors = new List<Exception>();

		/// Loads the scene file beside the binary: its objects are made, then each active one's Awake.
		public static void LoadScene(string file = "Scene.txt") {
			Runtime.Reset();
			Log.Clear();
			Errors.Clear();
			List<GameObject> top = Runtime.Parse(Path.Combine(AppContext.BaseDirectory, file));
			foreach (GameObject go in top) {
				Runtime.roots.Add(go);
			}
			foreach (GameObject go in top) {
				Runtime.Wake(go);
			}
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / Runtime.FrameTime);
			for (int i = 0; i < frames; i++) {
				Runtime.Frame();
			}
		}

		/// A scene root's name or a path below a root, e.g. RootUI/Cover/middle/btnPlay.
		public static GameObject Find(string path) {
			foreach (GameObject root in Runtime.roots) {
				Transform t = root.name == path ? root.transform : root.transform.Find(path);
				if (t != null) {
					return t.gameObject;
				}
			}
			return null;
		}

		private static GameObject Visible(string path) {
			GameObject go = Find(path);
			if (go == null || !go.activeInHierarchy) {
				throw new InvalidOperationException("not visible: " + path);
			}
			return go;
		}

		public static void Click(string path) {
			UnityEngine.UI.Button button = Visible(path).GetComponent<UnityEngine.UI.Button>();
			Runtime.Guard(button.onClick.Invoke);
		}

		public static void Toggle(string path) {
			UnityEngine.UI.Toggle toggle = Visible(path).GetComponent<UnityEngine.UI.Toggle>();
			Runtime.Guard(() => toggle.isOn = !toggle.isOn);
		}

		/// Sends a message to the object's scripts, as the engine's physics would (OnTriggerEnter2D...).
		public static void SendMessage(string path, string method, object arg) {
			foreach (MonoBehaviour b in Find(path).components.OfType<MonoBehaviour>().ToArray()) {
				Runtime.Send(b, method, arg);
			}
		}

		/// Each visible, non-empty text as "PATH: text".
		public static List<string> Texts() {
			List<string> list = new List<string>();
			foreach (GameObject root in Runtime.roots) {
				foreach (UnityEngine.UI.Text t in Runtime.All<UnityEngine.UI.Text>(root)) {
					if (t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text)) {
						list.Add(PathOf(t.transform) + ": " + t.text.Replace("\n", " "));
					}
				}
			}
			return list;
		}

		private static string PathOf(Transform t) {
			string path = t.gameObject.name;
			for (t = t.parent; t.parent != null; t = t.parent) {
				path = t.gameObject.name + "/" + path;
			}
			return path;
		}
	}
}
