// Stand-in for the Unity engine (not the engine's code): objects, the hierarchy and their look-ups,
// written from what the game's scripts call. The player loop that runs them is Player.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects are found by scanning Player.objects, and some calls here do less than the engine's,
	/// as noted at each.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || IsNull(a) && IsNull(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		internal Object Clone() { return (Object)MemberwiseClone(); }

		/// <summary>
		/// Only a GameObject is ever removed, because Player.Frame skips anything else in this
		/// list. Destroying a component leaves it in place, where the engine would remove it at the
		/// end of the frame.
		/// </summary>
		public static void Destroy(Object o) { Player.doomed.Add(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			Transform t = o is Component c ? c.transform : ((GameObject)o).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// Copies the object's whole tree with its components; references inside the tree point at
		/// the copies, as in the engine.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (Component k in map.Values.OfType<Component>())
				for (Type t = k.GetType(); t != typeof(Component) && !typeof(Transform).IsAssignableFrom(t); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(k, Remap(f.GetValue(k), map));
			// The rotation argument is ignored here, unlike the engine, which gives the copy that
			// rotation.
			copy.transform.position = position;
			if (!Player.building && copy.activeSelf) Player.Activate(copy, true);
			return (T)map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			copy.components.Clear();
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component k = (Component)c.Clone();
				k.go = copy;
				if (k is Behaviour b) b.Forget();
				copy.components.Add(k);
				map[c] = k;
			}
			copy.transform = (Transform)map[source.transform];
			copy.transform.children = new List<Transform>();
			copy.transform.parentT = parent;
			if (parent != null) parent.children.Add(copy.transform);
			foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
			if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
			{
				Array result = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array[i], map), i);
				return result;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// Of the types passed, only RectTransform has any effect, where the engine would also
			// add a component of each other type.
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.go = this;
			this.components.Add(transform);
			Player.objects.Add(this);
		}

		public bool activeSelf { get { return active; } internal set { active = value; } }

		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (Player.building || destroyed) return;
			if (!was && activeInHierarchy) Player.Activate(this, true);
			else if (was && !activeInHierarchy) Player.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			components.Add(c);
			if (!Player.building && activeInHierarchy && c is Behaviour b) b.Wake();
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName) { Send(methodName, false, null); }
		public void SendMessage(string methodName, object value) { Send(methodName, true, value); }

		/// <summary>
		/// Calls the method of that name on every component, private ones too; inactive objects get
		/// no messages, as in the engine.
		/// </summary>
		void Send(string methodName, bool hasValue, object value)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= Player.Call(c, methodName, hasValue, value);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return Player.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that was never defined gives an empty array here, unlike the engine, which
			// throws.
			return Player.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
