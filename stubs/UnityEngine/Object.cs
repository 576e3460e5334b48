// Stands in for Unity's object model (UnityEngine): Object, GameObject, Component, Transform and the built-in components.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal string nm = "";
		internal bool dead;
		int id = ++lastId;

		public string name
		{
			get { return this is Component c && (object)c.go != null ? c.go.nm : nm; }
			set { if (this is Component c && (object)c.go != null) c.go.nm = value; else nm = value; }
		}

		public int GetInstanceID() { return id; }
		internal Object Copy() { Object o = (Object)MemberwiseClone(); o.id = ++lastId; return o; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.dead; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.QueueDestroy(obj, t); }
		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.go;
			// Marks the root of the hierarchy to be kept; Unity keeps only root objects and just
			// warns when given a child.
			if ((object)g != null) g.tr.root.go.keep = true;
		}
		public static Object[] FindObjectsOfType(Type type) { return Host.FindAll(type).ToArray(); }
	}

	public sealed class GameObject : Object
	{
		internal Transform tr;
		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true, inScene, keep, fromHost;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			nm = name;
			this.inScene = inScene;
			tr = new Transform { go = this };
			comps.Add(tr);
			if (inScene) Host.objs.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return inScene && !dead && active && ((object)tr.p == null || tr.p.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Host.Refresh(this);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps)
				if (type.IsInstanceOfType(c) && !c.dead) return c;
			// On an object built by the host, a missing component is added and returned, where
			// Unity returns null.
			return fromHost && !dead ? Host.AddMissing(this, type) : null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in comps)
				if (c.GetType().Name == type && !c.dead) return c;
			Type t = Host.FindType(type, typeof(Component));
			return (object)t == null ? null : GetComponent(t);
		}
		public T[] GetComponents<T>() { return tr.Collect<T>(true, false).ToArray(); }
		public T GetComponentInChildren<T>()
		{
			List<T> l = tr.Collect<T>(false, true);
			return l.Count > 0 ? l[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return tr.Collect<T>(includeInactive, true).ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = Host.Add(this, type, 0);
			Host.Refresh(this);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in comps.ToArray())
					if (c is MonoBehaviour mb && !mb.dead) received |= mb.Message(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver on " + nm);
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Host.objs.ToArray())
			{
				if (g.nm != parts[0] || !g.activeInHierarchy || (parts.Length > 1 && (object)g.tr.p != null)) continue;
				if (parts.Length == 1) return g;
				Transform t = g.tr.Find(parts[1]);
				if ((object)t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.tr; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { go.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		internal virtual void Sync() { }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform p;
		internal readonly List<Transform> kids = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position
		{
			get { return (object)p == null ? lp : p.TransformPoint(lp); }
			set { lp = (object)p == null ? value : p.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)p == null ? lr : p.rotation * lr; }
			set { lr = (object)p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}
		public Vector3 lossyScale { get { return (object)p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Transform root { get { return (object)p == null ? this : p.root; } }
		public int childCount { get { return kids.Count; } }

		public Transform parent
		{
			get { return p; }
			set
			{
				Vector3 pos = position, s = lossyScale;
				Quaternion rot = rotation;
				p?.kids.Remove(this);
				p = value;
				p?.kids.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				Host.Refresh(go);
			}
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform GetChild(int index) { return kids[index]; }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.kids.Find(k => k.go.nm == part);
				if ((object)t == null) return null;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 v)
		{
			Vector3 r = lp + lr * Vector3.Scale(ls, v);
			return (object)p == null ? r : p.TransformPoint(r);
		}
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			Vector3 r = Quaternion.Inverse(lr) * (((object)p == null ? v : p.InverseTransformPoint(v)) - lp);
			return new Vector3(Div(r.x, ls.x), Div(r.y, ls.y), Div(r.z, ls.z));
		}
		public void Rotate(Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }

		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

		internal List<T> Collect<T>(bool inactive, bool deep, List<T> list = null)
		{
			list = list ?? new List<T>();
			if (!inactive && !go.activeInHierarchy && go.inScene) return list;
			foreach (Component c in go.comps)
				if (c is T t && !c.dead) list.Add(t);
			if (deep) foreach (Transform k in kids.ToArray()) k.Collect(inactive, true, list);
			return list;
		}
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled { get { return on; } set { if (on != value) { on = value; Sync(); } } }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		// A blank renderer shows a blank placeholder (no name), as a saved one always shows its art.
		public Material material { get { return mat ?? (mat = new Material { mainTexture = (Texture)Host.Placeholder(typeof(Texture2D), "") }); } set { mat = value; } }
		/// <summary>
		/// A zero-size box at the transform's position, where Unity gives the world bounds of what
		/// is drawn.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public sealed class AudioSource : Behaviour
	{
		/// <summary>
		/// Plays nothing, unlike Unity, which plays the clip once at the given volume scale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public sealed class Animator : Behaviour
	{
		/// <summary>
		/// Does nothing, unlike Unity, which rebinds the animated properties.
		/// </summary>
		public void Rebind() { }
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>
		/// The first camera found on an active object, where Unity picks the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { List<Object> l = Host.FindAll(typeof(Camera)); return l.Count > 0 ? (Camera)l[0] : null; } }
		/// <summary>
		/// Starts the ray at the screen point itself and points it along world forward, where Unity
		/// casts it from the camera through that point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
	}
}
