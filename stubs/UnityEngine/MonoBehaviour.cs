// Stands in for Unity's script base class and player loop (UnityEngine): MonoBehaviour, coroutines, Invoke, Time, and the Host frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started;
		internal bool Live { get { return !dead && enabled && (object)go != null && go.activeInHierarchy; } }

		internal override void Sync()
		{
			if (dead || (object)go == null) return;
			if (go.activeInHierarchy && !awoken) { awoken = true; Call("Awake"); }
			if (Live && !onEnabled) { onEnabled = true; Call("OnEnable"); }
			else if (!Live && onEnabled)
			{
				onEnabled = false;
				Call("OnDisable");
				if (!go.activeInHierarchy) Host.routines.ForEach(c => { if (c.mb == this) c.done = true; });
			}
		}

		internal void Call(string method)
		{
			object r = Host.Invoke(this, Host.Method(GetType(), method, 0), null);
			if (r is IEnumerator e && Live) StartCoroutine(e);
		}

		internal bool Message(string method, object value)
		{
			MethodInfo m = Host.Method(GetType(), method, value == null ? 0 : 1) ?? Host.Method(GetType(), method, 1);
			Host.Invoke(this, m, value);
			return m != null;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.Method(GetType(), methodName, value == null ? 0 : 1) ?? Host.Method(GetType(), methodName, 1);
			IEnumerator e = m == null || !go.activeInHierarchy ? null : Host.Invoke(this, m, value) as IEnumerator;
			if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + name); return null; }
			return Host.StartRoutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) { Host.routines.ForEach(c => { if (c.mb == this && c.name == methodName) c.done = true; }); }
		public void StopCoroutine(IEnumerator routine) { Host.routines.ForEach(c => { if (c.mb == this && c.root == routine) c.done = true; }); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() { Host.routines.ForEach(c => { if (c.mb == this) c.done = true; }); }

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Inv { mb = this, name = methodName, due = Time.time + time }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Inv { mb = this, name = methodName, due = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.mb == this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.mb == this && i.name == methodName); }
		public bool IsInvoking(string methodName) { return Host.invokes.Exists(i => i.mb == this && i.name == methodName); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mb;
		internal string name;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Coroutine wait;
		internal float until;
		internal bool eof, done;
		internal int frame;
	}

	public static class Time
	{
		public static float time { get; private set; }
		/// <summary>
		/// Starts at a fixed 1/30 second, then takes the step passed to Host.Frame times timeScale,
		/// whereas Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get; private set; } = 1f / 30f;
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// Advances only by the steps passed to Host.Frame, unlike Unity, where it follows the wall
		/// clock.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		internal static void Advance(float dt) { deltaTime = dt * timeScale; time += deltaTime; realtimeSinceStartup += dt; }
		internal static void Reset() { time = realtimeSinceStartup = 0; deltaTime = 1f / 30f; timeScale = 1f; }
	}

	public static partial class Host
	{
		internal class Inv { public MonoBehaviour mb; public string name; public float due, rate; }
		internal static readonly List<GameObject> objs = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Inv> invokes = new List<Inv>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool inFrame;
		static int frame;
		static string pendingLevel;

		public static bool QuitRequested;

		public static void Frame(float deltaTime = 1f / 30f)
		{
			inFrame = true;
			frame++;
			Time.Advance(deltaTime);
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour mb in list) if (!mb.started && mb.Live) { mb.started = true; mb.Call("Start"); }
			// A frame here runs Start, Update, due Invoke calls, coroutines, LateUpdate and
			// end-of-frame coroutines, but never FixedUpdate, which Unity calls on its own fixed
			// step.
			foreach (MonoBehaviour mb in list) if (mb.started && mb.Live) mb.Call("Update");
			foreach (Inv i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || i.due > Time.time) continue;
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				if (i.mb.dead) invokes.Remove(i); else i.mb.Call(i.name);
			}
			RunRoutines(false);
			foreach (MonoBehaviour mb in list) if (mb.started && mb.Live) mb.Call("LateUpdate");
			RunRoutines(true);
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
			inFrame = false;
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; Load(level); }
		}

		public static List<GameObject> AllObjects() { return objs.FindAll(g => !g.dead); }

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours()) if (!mb.dead) mb.Call("OnApplicationQuit");
		}

		// The app goes to the background (true) or comes back (false).
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours()) if (!mb.dead && mb.Live) mb.Message("OnApplicationPause", paused);
		}

		public static void Reset()
		{
			foreach (GameObject g in objs.ToArray()) if ((object)g.tr.p == null) DestroyNow(g);
			objs.Clear();
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			loaded.Clear();
			pendingLevel = CurrentScene = null;
			QuitRequested = inFrame = false;
			Time.Reset();
			PlayerPrefs.Unload();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject g in objs.ToArray())
				foreach (Component c in g.comps.ToArray())
					if (c is MonoBehaviour mb) l.Add(mb);
			return l;
		}

		internal static MethodInfo Method(Type type, string name, int maxParams)
		{
			string key = type.FullName + ":" + name + ":" + maxParams;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= maxParams && (found == null || m.GetParameters().Length > 0)) found = m;
			return methods[key] = found;
		}

		internal static object Invoke(MonoBehaviour target, MethodInfo m, object value)
		{
			if (m == null) return null;
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				args = new[] { value != null && !pt.IsInstanceOfType(value) && value is IConvertible ? Convert.ChangeType(value, pt) : value };
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string name)
		{
			if (e == null || mb.dead) return null;
			if (!mb.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!"); return null; }
			Coroutine c = new Coroutine { mb = mb, name = name, root = e };
			c.stack.Push(e);
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.frame = frame;
			while (!c.done)
			{
				IEnumerator e = c.stack.Peek();
				bool more = false;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); c.done = true; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					c.done = c.stack.Count == 0;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
				if (y is Coroutine other) { if (!other.done) c.wait = other; }
				else if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
				else if (y is WaitForEndOfFrame) c.eof = true;
				return;
			}
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.mb.dead) c.done = true;
				if (c.done || c.eof != endOfFrame || (!endOfFrame && c.frame == frame)) continue;
				if ((c.wait != null && !c.wait.done) || c.until > Time.time) continue;
				c.eof = false;
				c.wait = null;
				Step(c);
			}
			routines.RemoveAll(c => c.done);
		}

		internal static void QueueDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		static void DestroyNow(Object o)
		{
			if (o.dead) return;
			GameObject g = o as GameObject;
			if (o is Transform) g = ((Transform)o).go;
			if ((object)g == null)
			{
				if (o is Component c) { End(c); c.go.comps.Remove(c); }
				o.dead = true;
				return;
			}
			foreach (Transform k in g.tr.kids.ToArray()) DestroyNow(k.go);
			foreach (Component c in g.comps.ToArray()) End(c);
			g.tr.p?.kids.Remove(g.tr);
			g.dead = true;
			objs.Remove(g);
		}

		static void End(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.onEnabled) { mb.onEnabled = false; mb.Call("OnDisable"); }
				if (mb.awoken) mb.Call("OnDestroy");
				mb.StopAllCoroutines();
				mb.CancelInvoke();
			}
			c.dead = true;
		}

		internal static void Refresh(GameObject g)
		{
			if (g.dead) return;
			foreach (Component c in g.comps.ToArray()) c.Sync();
			foreach (Transform k in g.tr.kids.ToArray()) Refresh(k.go);
		}

		internal static void LoadLevel(string name) { if (inFrame) pendingLevel = name; else Load(name); }
	}
}
