// Engine stand-in: Unity 4's Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// An Object marked dead compares equal to null and converts to false, so destroyed objects
	/// read as gone; creating a GameObject registers it with Engine and attaches its Transform, and
	/// object searches, messages, coroutines and timed invokes are kept in Engine's lists and
	/// calls.
	/// </summary>
	public class Object
	{
		internal bool dead;
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }
		static bool Null(Object o) => (object)o == null || o.dead;
		public static bool operator ==(Object a, Object b) => Null(a) ? Null(b) : !Null(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Null(o);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && dead;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";
		public static void Destroy(Object o, float t = 0) { if (o) Engine.destroys.Add((o, Engine.time + t)); }
		public static void DontDestroyOnLoad(Object o) { var g = o is Component c ? c.gameObject : o as GameObject; if (g) g.transform.root.gameObject.keep = true; }
		public static Object Instantiate(Object o) => Engine.Clone(o);
		public static Object FindObjectOfType(Type t) => Engine.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).FirstOrDefault(t.IsInstanceOfType);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true, keep, scene;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Engine.Created(this);
			Engine.Attach(this, transform);
		}
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool v) { if (active != v) { active = v; Engine.Activation(this); } }
		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>(bool inactive = false) => Engine.Tree(this).Where(g => inactive || g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t) => Engine.Attach(this, (Component)Activator.CreateInstance(t, true));
		public void SendMessage(string m, object v = null) => Engine.Send(this, m, v, true);
		public static GameObject Find(string path) => Engine.Lookup(path, true);
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public Light light => GetComponent<Light>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
	}

	public class Component : Object
	{
		internal int born;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T[] GetComponentsInChildren<T>(bool inactive = false) => gameObject.GetComponentsInChildren<T>(inactive);
		public void SendMessage(string m, object v = null) => gameObject.SendMessage(m, v);
		public Animation animation => gameObject.animation;
		public Collider collider => gameObject.collider;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Camera camera => gameObject.camera;
		public Light light => gameObject.light;
		public ParticleSystem particleSystem => gameObject.particleSystem;
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		/// <summary>
		/// World position adds the parent's world position to localPosition without the parent's
		/// rotation or scale, unlike Unity, which applies both.
		/// </summary>
		public Vector3 position { get => _parent == null ? localPosition : _parent.position + localPosition; set => localPosition = _parent == null ? value : value - _parent.position; }
		public Quaternion rotation { get => _parent == null ? localRotation : _parent.rotation * localRotation; set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Transform parent { get => _parent; set => SetParent(value); }
		public void SetParent(Transform p, bool worldStays = true)
		{
			var w = position; var r = rotation;
			_parent?.kids.Remove(this);
			_parent = p;
			p?.kids.Add(this);
			if (worldStays) { position = w; rotation = r; }
		}
		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => kids.Count;
		public Transform GetChild(int i) => kids[i];
		public Transform Find(string path)
		{
			var t = this;
			foreach (var s in path.Split('/'))
				if ((t = t.kids.FirstOrDefault(k => k.name == s)) == null) return null;
			return t;
		}
		public Transform FindChild(string path) => Find(path);
		public IEnumerator GetEnumerator() => kids.ToList().GetEnumerator();
		public void Rotate(Vector3 e) => localRotation *= Quaternion.Euler(e);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void LookAt(Vector3 p) { if (p != position) rotation = Quaternion.LookRotation(p - position); }
		public void LookAt(Transform t) => LookAt(t.position);
	}

	public class Behaviour : Component
	{
		[SerializeField] bool _enabled = true;
		public bool enabled { get => _enabled; set { if (_enabled != value) { _enabled = value; if (this is MonoBehaviour m) Engine.Refresh(m); } } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, on;
		public Coroutine StartCoroutine(IEnumerator e) => Engine.StartCo(this, e, null);
		public Coroutine StartCoroutine(string m, object arg = null) => Engine.StartCo(this, (IEnumerator)Engine.Invoke(this, m, arg, false), m);
		public void StopCoroutine(string m) { foreach (var c in Engine.cos) if (c.owner == this && c.name == m) c.done = true; }
		public void StopAllCoroutines() { foreach (var c in Engine.cos) if (c.owner == this) c.done = true; }
		public void Invoke(string m, float t) => InvokeRepeating(m, t, -1);
		public void InvokeRepeating(string m, float t, float rate) => Engine.invokes.Add(new Engine.Inv { b = this, m = m, at = Engine.time + t, rate = rate, frame = Time.frameCount });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.b == this);
		public void CancelInvoke(string m) => Engine.invokes.RemoveAll(i => i.b == this && i.m == m);
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal Stack<IEnumerator> st = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress is only 0 or 1, unlike Unity, which reports values in between while loading.
		/// </summary>
		public float progress => isDone ? 1 : 0;
	}
}
