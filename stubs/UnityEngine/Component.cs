// Stand-in for the Unity engine (not the engine's code): components, with only the members the
// game's scripts call, plus what the host needs to build a scene.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awake, live;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (Player.building || !awake) return;
				if (value) Wake();
				else Sleep();
			}
		}

		internal bool isLive { get { return isEnabled && !destroyed && go.activeInHierarchy; } }

		internal virtual void Forget() { awake = live = false; }

		/// <summary>Awake the first time, then OnEnable, when the object is active.</summary>
		internal void Wake()
		{
			if (!go.activeInHierarchy) return;
			if (!awake)
			{
				awake = true;
				Player.Call(this, "Awake", false, null);
			}
			if (isLive && !live)
			{
				live = true;
				Player.Call(this, "OnEnable", false, null);
			}
		}

		internal void Sleep()
		{
			if (!live) return;
			live = false;
			Player.Call(this, "OnDisable", false, null);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void Forget() { base.Forget(); started = false; }

		/// <summary>
		/// Returns nothing in this stub, unlike Unity, whose StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Player.StartRoutine(this, routine, null); }

		public void StartCoroutine(string methodName) { StartCoroutine(methodName, false, null); }

		public void StartCoroutine(string methodName, object value) { StartCoroutine(methodName, true, value); }

		void StartCoroutine(string methodName, bool hasValue, object value)
		{
			object routine;
			if (!Player.Call(this, methodName, hasValue, value, out routine)) Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
			Player.StartRoutine(this, routine as IEnumerator, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Player.Routine r in Player.routines) if (r.owner == this && r.name == methodName) r.stopped = true;
		}

		public void Invoke(string methodName, float time) { Player.invokes.Add(new Player.Routine { owner = this, name = methodName, until = Player.time + time, frame = Player.frame }); }

		public void CancelInvoke(string methodName) { Player.invokes.RemoveAll(r => r.owner == this && r.name == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPosition;
		/// <summary>
		/// A plain field in this stub, tied to no rotation, unlike Unity's eulerAngles property.
		/// </summary>
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
			}
		}

		public Vector3 position
		{
			// Here a position is the parent's position plus the local offset, ignoring parent
			// rotation and scale, unlike Unity, which applies the parent's full transform.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, pivot;
	}

	public class Camera : Behaviour
	{
		public float aspect;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Player.objects)
				{
					Camera c = g.GetComponent<Camera>();
					if (g.tag == "MainCamera" && c != null && c.isLive) return c;
				}
				return null;
			}
		}
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class AudioListener : Behaviour { }
	public class SpriteRenderer : Behaviour { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public void Play() { Debug.Log("(sound) " + name); }
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>
		/// This stub stores any name, whereas Unity sets only parameters that the controller
		/// defines.
		/// </summary>
		public void SetBool(string name, bool value) { bools[name] = value; }
	}
}
