// Stand-in for the Unity engine (UnityEngine): the objects, the component tree and the messages
// that the game's scripts use. The frame loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal static int count;
		internal int id = ++count;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null and is false, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed;
			bool bNull = ReferenceEquals (b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return o != null; }

		public override bool Equals (object o) { return o is Object other ? this == other : o == null && destroyed; }

		public override int GetHashCode () { return base.GetHashCode (); }

		public override string ToString () { return name; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject may be passed: a component fails the cast in this stub, while
			// Unity clones the component's GameObject and returns the copied component.
			GameObject copy = Host.Clone (((GameObject)original), null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			Host.AwakeTree (copy);
			return copy;
		}

		public static void Destroy (Object obj, float t = 0)
		{
			if (!ReferenceEquals (obj, null))
				Host.destroyAt.Add ((obj, Host.now + t));
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			(obj as GameObject ?? ((Component)obj).gameObject).keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool prefab, keep;
		public bool activeSelf { get; internal set; } = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Host.objects.Add (this);
		}

		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }

		internal bool inScene { get { return !destroyed && !root.prefab; } }

		public bool activeInHierarchy {
			get { return inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
			if (value)
				Host.AwakeTree (this);
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new () { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			Host.AwakeTree (this);
			return c;
		}

		public void SendMessage (string method, object value = null) { Host.Deliver (new[] { this }, method, value, true); }

		public void BroadcastMessage (string method, object value = null)
		{
			Host.Deliver (transform.Tree ().Select (t => t.gameObject).Where (g => g.activeInHierarchy), method, value, true);
		}

		/// <summary>
		/// Matches on the name alone; Unity also accepts a path such as Parent/Child to reach a
		/// child object.
		/// </summary>
		public static GameObject Find (string name) { return Host.Active ().FirstOrDefault (g => g.name == name); }

		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.Active ().Where (g => g.tag == tag).ToArray (); }
	}

	public class Component : Object
	{
		public bool enabled = true;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		public void SendMessage (string method, object value = null) { gameObject.SendMessage (method, value); }

		internal Component Copy (GameObject owner)
		{
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			c.id = ++count;
			if (c is MonoBehaviour m)
				m.awoken = m.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (string method) { return StartCoroutine ((IEnumerator)Host.Call (this, method, null)); }

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.Run (this, routine); }

		public void InvokeRepeating (string method, float time, float repeatRate)
		{
			Host.invokes.Add (new Host.Invocation { owner = this, method = method, next = Host.now + time, rate = repeatRate });
		}

		public void CancelInvoke () { Host.invokes.RemoveAll (i => i.owner == (object)this); }

		public void CancelInvoke (string method) { Host.invokes.RemoveAll (i => i.owner == (object)this && i.method == method); }

		public static void print (object message) { Debug.Log (message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Vector3 local;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;

		public Vector3 localPosition { get { return local; } set { local = value; } }

		// World position is the parent's plus the local one: rotation and scale do not move children.
		public Vector3 position {
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}

		public Transform GetChild (int index) { return children [index]; }

		public Transform FindChild (string name) { return children.FirstOrDefault (c => c.name == name); }

		internal Quaternion rotation { get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; } }

		// Along the object's own axes, as the engine's Translate does by default.
		public void Translate (Vector3 translation) { position += rotation * translation; }

		internal IEnumerable<Transform> Tree () { return new[] { this }.Concat (children.ToList ().SelectMany (c => c.Tree ())); }
	}
}
