// Stands in for Unity's scene and asset loading (UnityEngine): scenes built from root scripts, blank saved values, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Host
	{
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		public static Dictionary<string, Type[]> SceneRoots = new Dictionary<string, Type[]>();
		public static Dictionary<string, Type> Prefabs = new Dictionary<string, Type>();
		public static string CurrentScene;

		const int FillDepth = 2;
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		static void Load(string name)
		{
			foreach (GameObject g in objs.ToArray()) if (!g.dead && (object)g.tr.p == null && !g.keep) DestroyNow(g);
			CurrentScene = name;
			Type[] roots;
			if (!SceneRoots.TryGetValue(name, out roots))
			{
				Type t = FindType(name, typeof(MonoBehaviour));
				roots = t == null ? new Type[0] : new[] { t };
			}
			if (roots.Length == 0) Debug.LogWarning("Scene '" + name + "' has no root script");
			// The roots share one object named like the scene; it holds just them (the start lists them all).
			GameObject root = new GameObject(name);
			foreach (Type t in roots) Add(root, t, 0);
			Refresh(root);
		}

		internal static Type FindType(string name, Type baseType)
		{
			string key = baseType.Name + ":" + name;
			Type found;
			if (types.TryGetValue(key, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
				foreach (Type t in all)
					if (t != null && t.Name == name && baseType.IsAssignableFrom(t) && !t.IsAbstract && (found == null || t.Namespace == null)) found = t;
			}
			return types[key] = found;
		}

		internal static Component Add(GameObject g, Type type, int depth)
		{
			if (type == typeof(Transform)) return g.tr;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!g.comps.Exists(c => r.m_Type0.IsInstanceOfType(c))) Add(g, r.m_Type0, depth);
			Component comp = (Component)Activator.CreateInstance(type, true);
			comp.go = g;
			g.comps.Add(comp);
			if (comp is MonoBehaviour)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(comp) != null) continue;
					bool hidden = f.IsDefined(typeof(HideInInspector), true);
					object v = Blank(f.FieldType, f.Name, g, hidden ? int.MaxValue : depth + 1);
					if (v != null) f.SetValue(comp, v);
				}
			return comp;
		}

		static object Blank(Type ft, string name, GameObject owner, int depth)
		{
			if (ft == typeof(string)) return "";
			if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
			if (depth > FillDepth) return null;
			if (ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract))
			{
				bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
				GameObject g = new GameObject(name, owner.inScene && !prefab) { fromHost = true };
				if (!prefab)
				{
					// Each blank sits in a panel of its own, as saved UI does, so hiding its parent hides only it.
					GameObject panel = new GameObject(name, owner.inScene) { fromHost = true };
					panel.tr.p = owner.tr; owner.tr.kids.Add(panel.tr);
					g.tr.p = panel.tr; panel.tr.kids.Add(g.tr);
				}
				return ft == typeof(GameObject) ? g : (object)Add(g, ft, depth);
			}
			return typeof(Object).IsAssignableFrom(ft) && ft != typeof(Object) ? Placeholder(ft, name) : null;
		}

		internal static Object Placeholder(Type type, string name)
		{
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			Object o = (Object)Activator.CreateInstance(type, true);
			o.nm = name;
			return o;
		}

		internal static Component AddMissing(GameObject g, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
			Component c = Add(g, type, FillDepth - 1);
			Refresh(g);
			return c;
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> l = new List<Object>();
			foreach (GameObject g in objs)
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) l.Add(g);
				foreach (Component c in g.comps) if (type.IsInstanceOfType(c) && !c.dead) l.Add(c);
			}
			return l;
		}

		internal static Object LoadAsset(string path, Type type)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(TextAsset))
			{
				string dir = Path.Combine(ResourcesPath, Path.GetDirectoryName(path));
				if (!Directory.Exists(dir)) return null;
				foreach (string f in Directory.GetFiles(dir))
					if (string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase))
						return new TextAsset { nm = last, bytes = File.ReadAllBytes(f) };
				return null;
			}
			if (type != typeof(GameObject) && type != typeof(Object) && !typeof(Component).IsAssignableFrom(type)) return Placeholder(type, last);
			GameObject g = new GameObject(last, false) { fromHost = true };
			Type script = type;
			if (!typeof(Component).IsAssignableFrom(type) && !Prefabs.TryGetValue(path, out script)) script = FindType(last, typeof(MonoBehaviour));
			Component comp = script == null ? null : Add(g, script, 0);
			return typeof(Component).IsAssignableFrom(type) ? comp : (Object)g;
		}

		internal static Object Clone(Object o, Vector3? position, Quaternion? rotation)
		{
			if ((object)o == null || o.dead) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = o as GameObject ?? (o as Component)?.go;
			if ((object)src == null) return o.Copy();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneObject(src, map);
			root.nm = src.nm + "(Clone)";
			if (position.HasValue) root.tr.lp = position.Value;
			if (rotation.HasValue) root.tr.lr = rotation.Value;
			foreach (KeyValuePair<object, object> kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			Refresh(root);
			return (Object)map[o];
		}

		static GameObject CloneObject(GameObject s, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(s.nm, true) { active = s.active, fromHost = s.fromHost };
			map[s] = g;
			map[s.tr] = g.tr;
			g.tr.lp = s.tr.lp;
			g.tr.lr = s.tr.lr;
			g.tr.ls = s.tr.ls;
			foreach (Component c in s.comps)
			{
				if (c is Transform || c.dead) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.comps.Add(n);
				map[c] = n;
			}
			foreach (Transform k in s.tr.kids)
			{
				GameObject kg = CloneObject(k.go, map);
				kg.tr.p = g.tr;
				g.tr.kids.Add(kg.tr);
			}
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).on = b.on;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from), n;
					if (v == null || v is string || f.FieldType.IsValueType) f.SetValue(to, v);
					else if (v is Object) f.SetValue(to, map.TryGetValue(v, out n) ? n : v);
					else if (v is Array a)
					{
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object e && map.TryGetValue(e, out n)) copy.SetValue(n, i);
						f.SetValue(to, copy);
					}
					else if (v is IList l && v.GetType().IsGenericType)
					{
						IList copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in l) copy.Add(e != null && map.TryGetValue(e, out n) ? n : e);
						f.SetValue(to, copy);
					}
					else if (f.IsPublic) f.SetValue(to, v);
				}
		}
	}
}
