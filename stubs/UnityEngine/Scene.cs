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
		// What a saved scene or prefab holds beyond blank fields, set by the start. Key: the scene's root class or the
		// prefab's name, then the fields down to the script, then the field ("LiengScreen.listPlayer.goldLabel").
		// Value, words: N (elements of an array or list; of a script, of its own array or list: a group's toggles;
		// "as NAME" names them, "in FIELD" places them in that field's object or its elements, "with TYPE" adds that
		// script to each; the i-th element's own fields are keyed "field#i.x" or, for all, "field.x"; "field#i text T" gives it
		// a first child showing T: a toggle's caption; without N, "in FIELD" places the field's own object there),
		// "kids N" (blank children), "up N" (blank parents above it), "send M" (what it sends its owner on change or
		// click), "none" (left empty), "find" (the live script of that type), "off" (saved hidden), "pick N" (the toggle or entry chosen;
		// after "send", the group sends it as it starts),
		// "text T" (the rest: its text); any other word just makes sure the field is built.
		public static Dictionary<string, string> Held = new Dictionary<string, string>();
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
			foreach (Type t in roots) Add(root, t, 0, t.Name);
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

		internal static Component Add(GameObject g, Type type, int depth) { return Add(g, type, depth, type.Name); }

		internal static Component Add(GameObject g, Type type, int depth, string path)
		{
			if (type == typeof(Transform)) return g.tr;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!g.comps.Exists(c => r.m_Type0.IsInstanceOfType(c))) Add(g, r.m_Type0, depth);
			Component comp = (Component)Activator.CreateInstance(type, true);
			comp.go = g;
			g.comps.Add(comp);
			List<Action> later = new List<Action>();
			if (comp is MonoBehaviour)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					string held, key = path + "." + f.Name;
					if (!Held.TryGetValue(key, out held)) Held.TryGetValue(System.Text.RegularExpressions.Regex.Replace(key, "#[0-9]+", ""), out held);
					string[] words = held == null ? new string[0] : held.Split(' ');
					if (Array.IndexOf(words, "none") >= 0) continue;
					if (Array.IndexOf(words, "find") >= 0) { f.SetValue(comp, Live(f.FieldType)); continue; }
					if (f.GetValue(comp) == null)
					{
						bool hidden = f.IsDefined(typeof(HideInInspector), true);
						object v = Blank(f.FieldType, f.Name, g, hidden ? int.MaxValue : depth + 1, key);
						if (v == null && held != null) v = Blank(f.FieldType, f.Name, g, FillDepth, key);
						if (v != null) f.SetValue(comp, v);
					}
					// Elements placed in another field's elements come after those.
					if (held != null && Array.IndexOf(words, "in") >= 0) later.Add(() => Hold(comp, f, words, depth, key));
					else if (held != null) Hold(comp, f, words, depth, key);
				}
			later.ForEach(a => a());
			return comp;
		}

		// Gives a field what its saved scene holds (see Held).
		static void Hold(Component owner, FieldInfo f, string[] words, int depth, string key)
		{
			object v = f.GetValue(owner);
			Object obj = v as Object;
			Transform t = obj is GameObject og ? og.tr : (obj as Component)?.transform;
			for (int i = 0; i < words.Length; i++)
			{
				int n;
				string w = words[i];
				if (w == "text")
				{
					string text = string.Join(" ", words, i + 1, words.Length - i - 1);
					object mesh = v is GameObject tg ? tg.GetComponent("tk2dTextMesh") : v;
					if (v is string) f.SetValue(owner, text); else mesh.GetType().GetField("text").SetValue(mesh, text);
					break;
				}
				if (int.TryParse(w, out n))
				{
					if (v is Component c && !(v is IList)) { FieldInfo own = ListField(c.GetType()); if (own != null) Fill(c, own, n, c.go, depth, key, words); }
					else Fill(owner, f, n, owner.go, depth, key, words);
				}
				else if (w == "kids" || w == "up")
				{
					n = int.Parse(words[++i]);
					for (int k = 0; k < n; k++)
					{
						GameObject b = new GameObject(f.Name + k, t.go.inScene) { fromHost = true };
						if (w == "kids") { b.tr.p = t; t.kids.Add(b.tr); continue; }
						Transform up = t.p;
						up.kids[up.kids.IndexOf(t)] = b.tr;
						b.tr.p = up;
						t.p = b.tr; b.tr.kids.Add(t);
					}
				}
				else if (w == "send")
				{
					string method = words[++i];
					foreach (FieldInfo m in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						if (m.Name == "sendMessageTarget") m.SetValue(v, owner.go);
						else if (m.Name.StartsWith("SendMessageOn") && m.Name.EndsWith("MethodName")) m.SetValue(v, method);
				}
				else if (w == "in" && !(v is IList))
				{
					object into = owner.GetType().GetField(words[++i]).GetValue(owner);
					t.parent = into is GameObject ig ? ig.tr : ((Component)into).transform;
				}
				else if (w == "off") t.go.active = false;
				else if (w == "pick")
				{
					int k = int.Parse(words[++i]);
					if (v.GetType().GetProperty("SelectedIndex") is PropertyInfo sel) sel.SetValue(v, k); else v.GetType().GetField("Index").SetValue(v, k);
				}
			}
		}

		static FieldInfo ListField(Type type)
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.FieldType.IsArray || (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))) return f;
			return null;
		}

		// n elements of an array or list field: blanks named "as" (# is the index; else the field's name and the index),
		// under the owner's object or "in" another field's object (its i-th element, if it has elements).
		static void Fill(object owner, FieldInfo f, int n, GameObject at, int depth, string key, string[] words)
		{
			Type et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
			IList list = f.FieldType.IsArray ? Array.CreateInstance(et, n) : (IList)(f.GetValue(owner) ?? Activator.CreateInstance(f.FieldType));
			int a = Array.IndexOf(words, "as"), w = Array.IndexOf(words, "in"), with = Array.IndexOf(words, "with");
			object into = w < 0 ? null : owner.GetType().GetField(words[w + 1]).GetValue(owner);
			for (int i = 0; i < n; i++)
			{
				object e = null;
				if (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et))
				{
					object p = into is IList l ? l[i] : into;
					Transform parent = p == null ? at.tr : p is GameObject pg ? pg.tr : ((Component)p).transform;
					GameObject g = new GameObject(a < 0 ? f.Name + i : words[a + 1].Replace("#", i.ToString()), at.inScene) { fromHost = true };
					g.tr.p = parent; parent.kids.Add(g.tr);
					e = et == typeof(GameObject) ? g : (object)Add(g, et, Math.Min(depth, FillDepth), key + "#" + i);
					if (with >= 0) Add(g, FindType(words[with + 1], typeof(Component)), Math.Min(depth, FillDepth), key + "#" + i);
					string label;
					if (Held.TryGetValue(key + "#" + i, out label))
					{
						GameObject k = new GameObject("label", at.inScene) { fromHost = true };
						k.tr.p = g.tr; g.tr.kids.Insert(0, k.tr);
						object mesh = k.GetComponent("tk2dTextMesh");
						mesh.GetType().GetField("text").SetValue(mesh, label.Substring("text ".Length));
					}
				}
				else e = et == typeof(string) ? "" : et.IsValueType ? Activator.CreateInstance(et) : null;
				if (f.FieldType.IsArray) list[i] = e; else list.Add(e);
			}
			f.SetValue(owner, list);
		}

		static Object Live(Type type)
		{
			foreach (GameObject g in objs)
				foreach (Component c in g.comps) if (type.IsInstanceOfType(c) && !c.dead && !g.dead) return c;
			return null;
		}

		static object Blank(Type ft, string name, GameObject owner, int depth, string path)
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
				return ft == typeof(GameObject) ? g : (object)Add(g, ft, depth, path);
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
			Component comp = script == null ? null : Add(g, script, 0, last);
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
