// Stand-in for the Unity engine: the host's part of the player, used by the Player and the tests.
// Reset the world, step frames, lay out scenes by name, feed input, put resources, fill serialized references.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object>();

		public static Action<string> SceneLayout;
		public static readonly List<string> LoadedScenes = new List<string>();

		// A fresh world: no objects, the clock at 0, no input, no resources, the save folder, Random seeded.
		public static void Reset(string saveFolder, int seed = 1)
		{
			foreach (GameObject go in World.s_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			World.Clear();
			s_resources.Clear();
			LoadedScenes.Clear();
			SceneLayout = null;
			Input.Clear();
			PlayerPrefs.Clear();
			Time.Reset();
			Application.s_persistentDataPath = saveFolder;
			if (!string.IsNullOrEmpty(saveFolder)) Directory.CreateDirectory(saveFolder);
			Random.seed = seed;
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) World.Frame();
		}

		public static void Run(float seconds)
		{
			Step((int)Math.Round(seconds * 60f));
		}

		// Clears the scene (keeping DontDestroyOnLoad objects) and lays out the named one at once.
		public static void LoadScene(string name) { World.LoadScene(name); }

		// The object is taken out of the scene and kept as an asset under that path.
		public static void PutResource(string path, Object obj)
		{
			GameObject go = obj as GameObject;
			if (ReferenceEquals(go, null) && obj is Component) go = ((Component)obj).gameObject;
			if (!ReferenceEquals(go, null)) foreach (GameObject g in World.Tree(go)) g.m_asset = true;
			s_resources[path] = obj;
		}

		// The object put under that path, else a blank placeholder of that type named after the path, the same one each time.
		public static Object Resource(string path, Type type)
		{
			if (type == null || type == typeof(Object)) type = typeof(GameObject);
			Object o;
			if (s_resources.TryGetValue(path, out o) && !Object.IsNull(o))
			{
				if (type.IsInstanceOfType(o)) return o;
				GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
				if (!ReferenceEquals(g, null) && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
				if (!ReferenceEquals(g, null) && type == typeof(GameObject)) return g;
			}
			string key = path + "\n" + type.FullName;
			if (s_resources.TryGetValue(key, out o)) return o;
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				bool was = World.s_makingAsset;
				World.s_makingAsset = true;
				try
				{
					GameObject go = new GameObject(name);
					o = type == typeof(GameObject) ? (Object)go : Placeholder(go, type);
				}
				finally { World.s_makingAsset = was; }
			}
			else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
			{
				o = (Object)Activator.CreateInstance(type, true);
				o.name = name;
			}
			s_resources[key] = o;
			return o;
		}

		static Component Placeholder(GameObject go, Type type)
		{
			Type t = Concrete(type);
			return t == null ? null : go.AddComponent(t);
		}

		static Type Concrete(Type type)
		{
			if (!type.IsAbstract) return type;
			if (type == typeof(Renderer)) return typeof(MeshRenderer);
			if (type == typeof(Collider)) return typeof(BoxCollider);
			return null;
		}

		// Fills the unset public and [SerializeField] fields of a Component or GameObject type (and arrays of them,
		// with one element if empty) with blank objects carrying that type, as a scene file would have held.
		public static void FillReferences(Component c)
		{
			if (Object.IsNull(c)) return;
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					Type ft = f.FieldType;
					if (ft.IsArray && ft.GetArrayRank() == 1 && Blankable(ft.GetElementType()))
					{
						Array a = f.GetValue(c) as Array;
						if (a == null || a.Length == 0)
						{
							a = Array.CreateInstance(ft.GetElementType(), 1);
							a.SetValue(Blank(ft.GetElementType(), f.Name + "0"), 0);
							f.SetValue(c, a);
						}
						else
						{
							for (int i = 0; i < a.Length; i++)
								if (Object.IsNull(a.GetValue(i) as Object)) a.SetValue(Blank(ft.GetElementType(), f.Name + i), i);
						}
					}
					else if (Blankable(ft) && Object.IsNull(f.GetValue(c) as Object))
					{
						f.SetValue(c, Blank(ft, f.Name));
					}
				}
			}
		}

		static bool Blankable(Type t) { return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && Concrete(t) != null); }

		static Object Blank(Type t, string name)
		{
			GameObject go = new GameObject(name);
			if (t == typeof(GameObject)) return go;
			if (t == typeof(Transform)) return go.transform;
			return go.AddComponent(Concrete(t));
		}

		public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }
		public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
		public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
	}
}
