// Stand-in for the Unity engine's player loop (not an engine type): the host registers a builder for
// each scene, loads one, runs frames, presses keys and GUI buttons, marks apps installed and resets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Each call to Frame is exactly 1/60 second of game time at timeScale 1, however long it
	/// really takes, and it calls OnGUI once. The engine instead times frames by the clock and
	/// calls OnGUI once for each GUI event.
	/// </summary>
	public static class Player
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator it;
			public string name;
			public object wait;
			public double until;
			public int frame;
			public bool stopped;
		}

		static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Routine> invokes = new List<Routine>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Action> posted = new List<Action>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		internal static HashSet<string> buttons = new HashSet<string>(), buttonsDown = new HashSet<string>();
		internal static HashSet<string> installed = new HashSet<string>();
		static string pendingScene;
		static AsyncOperation pendingOperation;
		internal static bool building;
		internal static double time;
		internal static int frame;

		/// <summary>URLs passed to Application.OpenURL, and whether Application.Quit was asked.</summary>
		public static List<string> Opened = new List<string>();
		public static bool QuitAsked;
		/// <summary>The labels and buttons GUILayout drew in the last frame.</summary>
		public static List<string> Drawn = new List<string>();
		public static IReadOnlyDictionary<string, object> Prefs { get { return PlayerPrefs.prefs; } }

		public static void Register(string scene, Action build) { builders[scene] = build; }

		public static void Load(string scene)
		{
			SceneManager.LoadScene(scene);
			Frame();
		}

		/// <summary>Runs frames for that many seconds at 60 frames a second.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
		}

		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void PressButton(string text) { buttons.Add(text); }
		public static void Install(string package) { installed.Add(package); }

		/// <summary>
		/// A fresh start for tests: every static of the game and its stand-ins back to its value at
		/// launch, with new empty objects where that value was an object.
		/// </summary>
		public static void Reset()
		{
			if (initial.Count == 0)
				foreach (Type t in typeof(Player).Assembly.GetTypes())
				{
					if (t.ContainsGenericParameters) continue;
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
				}
			foreach (KeyValuePair<FieldInfo, object> field in initial)
			{
				object v = field.Value;
				bool fresh = v != null && !(v is string) && !v.GetType().IsValueType && v.GetType().GetConstructor(Type.EmptyTypes) != null;
				field.Key.SetValue(null, fresh ? Activator.CreateInstance(v.GetType()) : v);
			}
		}

		internal static void Queue(string scene, AsyncOperation operation)
		{
			if (!builders.ContainsKey(scene))
			{
				Debug.Log("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pendingScene = scene;
			pendingOperation = operation;
		}

		internal static void Post(Action action) { posted.Add(action); }

		public static void Frame()
		{
			if (pendingScene != null) LoadPending();
			frame++;
			keysDown = keys;
			keys = new HashSet<KeyCode>();
			buttonsDown = buttons;
			buttons = new HashSet<string>();
			Time.deltaTime = Time.timeScale / 60f;
			time += Time.deltaTime;

			foreach (Action a in posted.ToArray())
			{
				posted.Remove(a);
				Guard(a);
			}
			foreach (MonoBehaviour b in Live())
				if (b.isLive && !b.started)
				{
					b.started = true;
					Call(b, "Start", false, null);
				}
			Each("Update");
			foreach (Routine r in invokes.ToArray())
				if (time >= r.until && r.frame < frame && invokes.Remove(r) && !r.owner.destroyed)
					Call(r.owner, r.name, false, null);
			foreach (Routine r in routines.ToArray())
			{
				if (r.stopped || r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && (!(r.wait is WaitForSeconds) || time >= r.until)) Step(r);
			}
			Each("LateUpdate");
			Drawn.Clear();
			Each("OnGUI");

			foreach (Object o in doomed.ToArray())
				if (o is GameObject g) DestroyNow(g);
			doomed.Clear();
		}

		static MonoBehaviour[] Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.isLive && b.started) Call(b, method, false, null);
		}

		static void LoadPending()
		{
			string scene = pendingScene;
			pendingScene = null;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.kept) DestroyNow(g);
			Application.loadedLevelName = scene;
			int first = objects.Count;
			building = true;
			builders[scene]();
			building = false;
			foreach (GameObject g in objects.Skip(first).ToArray())
				if (g.activeInHierarchy) Activate(g, false);
			if (pendingOperation != null) pendingOperation.isDone = true;
			pendingOperation = null;
		}

		internal static void Activate(GameObject g, bool children)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray()) b.Wake();
			if (children)
				foreach (Transform t in g.transform.children.ToArray())
					if (t.gameObject.activeSelf) Activate(t.gameObject, true);
		}

		internal static void Deactivate(GameObject g)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray()) b.Sleep();
			foreach (Transform t in g.transform.children.ToArray()) Deactivate(t.gameObject);
		}

		static void DestroyNow(GameObject g)
		{
			if (g.destroyed) return;
			Deactivate(g);
			foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			objects.Remove(g);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator it, string name)
		{
			if (it == null) return;
			Routine r = new Routine { owner = owner, it = it, name = name };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			r.frame = frame;
			bool more = false;
			Guard(() => more = r.it.MoveNext());
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			r.wait = r.it.Current;
			if (r.wait is WaitForSeconds w) r.until = time + w.seconds;
		}

		static MethodInfo Find(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			return methods[(type, name, parameters)] = found;
		}

		/// <summary>Calls a method by name, private ones too; false when there is none.</summary>
		internal static bool Call(object target, string name, bool hasValue, object value)
		{
			object result;
			return Call(target, name, hasValue, value, out result);
		}

		internal static bool Call(object target, string name, bool hasValue, object value, out object result)
		{
			object returned = null;
			MethodInfo m = (hasValue ? Find(target.GetType(), name, 1) : null) ?? Find(target.GetType(), name, 0);
			if (m != null) Guard(() => returned = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null));
			result = returned;
			return m != null;
		}

		/// <summary>A script's exception is printed and the frame goes on, as in the engine.</summary>
		static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.Log((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
			}
		}
	}
}
