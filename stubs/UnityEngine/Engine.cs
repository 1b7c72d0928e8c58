// Engine stand-in's own driver API (not Unity's): frame loop, scenes, prefabs, input and collisions for the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<string> log = new List<string>();
		public static bool quiet, quitRequested;
		internal static List<GameObject> all = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> cos = new List<Coroutine>();
		internal static List<Inv> invokes = new List<Inv>();
		internal static List<(Object o, double at)> destroys = new List<(Object, double)>();
		static List<Action> later = new List<Action>();
		static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		internal static Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int building, assetBuild;
		internal static double time, realtime, fixedAcc;
		internal static int frame;
		static (int level, AsyncOperation op)? nextLevel;
		internal class Inv { public MonoBehaviour b; public string m; public double at, rate; public int frame; }

		public static void Reset(string persistentDataPath)
		{
			// Objects of the old run die silently, so singletons kept in statics read as null.
			foreach (var g in all.Concat(assets.Values.OfType<GameObject>().SelectMany(Tree)).ToList()) { g.dead = true; g.comps.ForEach(c => c.dead = true); }
			foreach (var l in new IList[] { all, behaviours, cos, invokes, destroys, later, pending }) l.Clear();
			scenes.Clear(); prefabs.Clear(); assets.Clear(); log.Clear();
			building = assetBuild = frame = 0; time = realtime = fixedAcc = 0; nextLevel = null; quitRequested = false;
			Time.timeScale = 1;
			Input.Clear();
			Application.Reset(persistentDataPath);
			Random.seed = 1;
			PlayerPrefs.Load();
			WWW.ReadHosts();
		}

		internal static void Write(string line) { lock (log) log.Add(line); if (!quiet) Console.WriteLine(line); }

		public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);
		public static void RegisterPrefab(string path, Func<GameObject> build) => prefabs[path] = build;
		public static void Later(Action a) => later.Add(a);
		public static void KeyUp(KeyCode k) => Input.pendingUp.Add(k);

		public static void Wait(float seconds) { for (int n = Math.Max(1, (int)Math.Ceiling(seconds / 0.02 - 1e-6)); n > 0; n--) Frame(); }

		public static void Swipe(Vector2 from, Vector2 to)
		{
			Input.Set(from, TouchPhase.Began); Frame();
			for (int i = 1; i <= 4; i++) { Input.Set(Vector2.Lerp(from, to, i / 4f), TouchPhase.Moved); Frame(); }
			Input.Set(to, TouchPhase.Ended); Frame();
			Input.Set(to, TouchPhase.Canceled);
		}

		public static void Collide(GameObject target, string otherName, float speed) =>
			Send(target, "OnCollisionEnter", new Collision { gameObject = Other(otherName), relativeVelocity = new Vector3(0, 0, speed) }, false);

		public static void Trigger(GameObject target, string otherName)
		{
			var o = Other(otherName);
			Send(target, "OnTriggerEnter", o.GetComponent<Collider>() ?? new Collider { gameObject = o }, false);
		}

		static GameObject Other(string name) { var o = Find(name); if (o) return o; assetBuild++; try { return new GameObject(name); } finally { assetBuild--; } }

		public static GameObject Find(string path) => Lookup(path, false);
		public static List<GameObject> Objects() => all.Where(g => g.transform.parent == null).SelectMany(Tree).ToList();

		internal static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.kids.ToList().SelectMany(k => Tree(k.gameObject)));

		internal static GameObject Lookup(string path, bool activeOnly)
		{
			var segs = path.Trim('/').Split('/');
			foreach (var g in all)
			{
				if (activeOnly && !g.activeInHierarchy) continue;
				var t = g.transform; int i = segs.Length - 1;
				for (; i >= 0 && t != null && t.name == segs[i]; i--) t = t._parent;
				if (i < 0 && (!path.StartsWith("/") || t == null)) return g;
			}
			return null;
		}

		// ---- objects and messages

		internal static void Created(GameObject g) { g.scene = assetBuild == 0; if (g.scene) all.Add(g); }

		internal static Component Attach(GameObject g, Component c)
		{
			c.gameObject = g; c.born = frame; g.comps.Add(c);
			if (c is MonoBehaviour m && g.scene)
			{
				behaviours.Add(m);
				if (building > 0) pending.Add(m); else if (g.activeInHierarchy) Wake(m);
			}
			return c;
		}

		static void Wake(MonoBehaviour m) { if (!m.awoken && !m.dead) { m.awoken = true; Invoke(m, "Awake", null); } Refresh(m); }

		internal static void Refresh(MonoBehaviour m)
		{
			bool want = !m.dead && m.awoken && m.enabled && m.gameObject.scene && m.gameObject.activeInHierarchy;
			if (want != m.on) { m.on = want; Invoke(m, want ? "OnEnable" : "OnDisable", null); }
		}

		internal static void Activation(GameObject g)
		{
			if (!g.scene) return;
			foreach (var m in Tree(g).SelectMany(x => x.comps).OfType<MonoBehaviour>().ToList())
				if (building == 0 && m.gameObject.activeInHierarchy) Wake(m); else Refresh(m);
			foreach (var c in cos) if (!c.owner.gameObject.activeInHierarchy) c.done = true;
		}

		static void Flush(int mark)
		{
			var l = pending.Skip(mark).ToList();
			pending.RemoveRange(mark, l.Count);
			foreach (var m in l) if (m && m.gameObject.activeInHierarchy) Wake(m);
		}

		static void Build(Action a) { int mark = pending.Count; building++; try { a(); } finally { building--; } if (building == 0) Flush(mark); }

		internal static void Kill(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				foreach (var k in g.transform.kids.ToArray()) Kill(k.gameObject);
				foreach (var c in g.comps.ToArray()) Kill(c);
				g.transform._parent?.kids.Remove(g.transform);
				all.Remove(g);
			}
			else if (o is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour m)
				{
					if (m.on) { m.on = false; Invoke(m, "OnDisable", null); }
					if (m.awoken) Invoke(m, "OnDestroy", null);
					behaviours.Remove(m);
				}
				c.gameObject.comps.Remove(c);
			}
			o.dead = true;
		}

		internal static MethodInfo Method(Type t, string m)
		{
			if (methods.TryGetValue((t, m), out var mi)) return mi;
			for (var x = t; x != null && mi == null; x = x.BaseType)
				mi = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(k => k.Name == m && k.GetParameters().Length <= 1);
			return methods[(t, m)] = mi;
		}

		internal static object Invoke(Component c, string m, object arg, bool co = true)
		{
			var mi = Method(c.GetType(), m);
			if (mi == null) return null;
			try
			{
				object[] a = null;
				var ps = mi.GetParameters();
				if (ps.Length == 1)
				{
					var pt = ps[0].ParameterType;
					if (arg is string s && (pt.IsPrimitive || pt.IsEnum))
						arg = pt.IsEnum ? Enum.Parse(pt, s, true) : Convert.ChangeType(s, pt, CultureInfo.InvariantCulture);
					a = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
				}
				var r = mi.Invoke(c, a);
				return co && r is IEnumerator e && c is MonoBehaviour b ? StartCo(b, e, null) : r;
			}
			catch (Exception x) { Report(x is TargetInvocationException t ? t.InnerException : x); return null; }
		}

		internal static void Report(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

		// As Unity: inactive objects get no message; disabled behaviours do.
		internal static void Send(GameObject g, string m, object v, bool require)
		{
			if (!g.activeInHierarchy) return;
			bool any = false;
			foreach (var c in g.comps.ToList())
				if (c is MonoBehaviour && Method(c.GetType(), m) != null) { any = true; Invoke(c, m, v); }
			if (!any && require) Debug.LogError("SendMessage " + m + " has no receiver!");
		}

		// ---- instantiate: deep copy, references inside the copied hierarchy remapped

		internal static Object Clone(Object o)
		{
			var src = o as GameObject ?? ((Component)o).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component, Component)>();
			int mark = pending.Count; building++;
			try
			{
				foreach (var g in Tree(src).ToList())
				{
					var n = new GameObject(g == src ? g.name + "(Clone)" : g.name) { active = g.active, tag = g.tag };
					map[g] = n; map[g.transform] = n.transform;
					var (s, d) = (g.transform, n.transform);
					if (g != src) d.SetParent((Transform)map[s.parent], false);
					d.localPosition = g == src ? s.position : s.localPosition;
					d.localRotation = g == src ? s.rotation : s.localRotation;
					d.localScale = s.localScale;
					foreach (var c in g.comps.Where(c => !(c is Transform)).ToList())
					{
						var nc = (Component)Activator.CreateInstance(c.GetType(), true);
						map[c] = nc; pairs.Add((c, nc)); Attach(n, nc);
					}
				}
				foreach (var (a, b) in pairs) CopyFields(a, b, a.GetType(), map);
			}
			finally { building--; }
			if (building == 0) Flush(mark);
			return map[o];
		}

		static void CopyFields(object a, object b, Type t, Dictionary<Object, Object> map)
		{
			for (; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
						f.SetValue(b, Map(f.GetValue(a), map));
		}

		static object Map(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o: return map.TryGetValue(o, out var x) ? x : o;
				case Array a:
					var r = (Array)a.Clone();
					for (int i = 0; i < r.Length; i++) r.SetValue(Map(r.GetValue(i), map), i);
					return r;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) nl.Add(Map(e, map));
					return nl;
				case object s when s.GetType().IsClass && s.GetType().IsDefined(typeof(SerializableAttribute)) && !(s is string) && !(s is Delegate) && s.GetType().Namespace == null:
					var n = Activator.CreateInstance(s.GetType(), true);
					CopyFields(s, n, s.GetType(), map);
					return n;
			}
			return v;
		}

		// ---- coroutines

		internal static Coroutine StartCo(MonoBehaviour b, IEnumerator e, string name)
		{
			var c = new Coroutine { owner = b, name = name, done = e == null };
			if (e == null) return c;
			if (!b.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				c.done = true; return c;
			}
			c.st.Push(e); cos.Add(c); Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				var e = c.st.Peek();
				bool more;
				try { more = e.MoveNext(); } catch (Exception x) { Report(x); c.done = true; return; }
				if (!more) { c.st.Pop(); c.done = c.st.Count == 0; continue; }
				c.wait = e.Current;
				if (c.wait is IEnumerator n) { c.st.Push(n); continue; }
				c.frame = frame;
				if (c.wait is WaitForSeconds w) c.until = time + w.s;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case WaitForEndOfFrame _: return false;
				case WaitForSeconds _: return frame > c.frame && time >= c.until - 1e-6;
				case Coroutine x: return x.done;
				case WWW w: return w.isDone;
				case AsyncOperation a: return a.isDone;
				default: return frame > c.frame;
			}
		}

		static void RunCos(bool endOfFrame)
		{
			foreach (var c in cos.ToArray())
			{
				if (!c.done && (!c.owner || !c.owner.gameObject.activeInHierarchy)) c.done = true;
				if (!c.done && (endOfFrame ? c.wait is WaitForEndOfFrame : Ready(c))) Step(c);
			}
			cos.RemoveAll(c => c.done);
		}

		// ---- frame loop

		public static void Frame()
		{
			frame++; realtime += 0.02;
			time += Time.deltaTime;
			Input.Begin();
			var l = later.ToArray(); later.Clear();
			foreach (var a in l) try { a(); } catch (Exception e) { Report(e); }
			for (fixedAcc += Time.deltaTime; fixedAcc >= 0.02 - 1e-6; fixedAcc -= 0.02)
			{
				Pass("FixedUpdate");
				foreach (var r in all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<Rigidbody>().ToList())
					if (!r.isKinematic)
					{
						r.transform.position += r.velocity * 0.02f;
						if (r.useGravity) r.velocity += Physics.gravity * 0.02f;
					}
			}
			Pass("Update");
			RunCos(false);
			foreach (var i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (!i.b) { invokes.Remove(i); continue; }
				if (i.frame >= frame || time < i.at - 1e-6) continue;
				if (i.rate >= 0) i.at += i.rate; else invokes.Remove(i);
				Invoke(i.b, i.m, null);
			}
			Pass("LateUpdate");
			RunCos(true);
			foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList()) { destroys.Remove(d); Kill(d.o); }
			if (nextLevel is var (lv, op))
			{
				nextLevel = null;
				foreach (var g in all.Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(g);
				Application.loadedLevel = lv; Application.loadedLevelName = scenes[lv].name;
				Build(scenes[lv].build);
				op.isDone = true;
			}
			Input.up.Clear();
		}

		static void Pass(string m)
		{
			foreach (var b in behaviours.ToArray())
				if (Live(b) && Method(b.GetType(), m) != null) Invoke(b, m, null);
		}

		static bool Live(MonoBehaviour b)
		{
			if (b.dead || !b.on || b.born >= frame) return false;
			if (!b.started) { b.started = true; Invoke(b, "Start", null); }
			return !b.dead && b.on;
		}

		internal static AsyncOperation Load(object level)
		{
			var op = new AsyncOperation();
			var k = scenes.Where(s => level is int i ? s.Key == i : s.Value.name == (string)level).Select(s => (int?)s.Key).FirstOrDefault();
			if (k == null) Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
			else nextLevel = (k.Value, op);
			return op;
		}

		internal static Object Prefab(string path)
		{
			if (assets.TryGetValue(path, out var a)) return a;
			if (!prefabs.TryGetValue(path, out var b)) return null;
			assetBuild++; building++;
			try { return assets[path] = b(); } finally { assetBuild--; building--; }
		}
	}
}
