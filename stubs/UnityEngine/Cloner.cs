// Stand-in for the Unity engine: Instantiate, which copies an object tree and its components' fields,
// pointing references inside the copied tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> s_serializable = new Dictionary<Type, bool>();

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) { Debug.LogError("The Object you want to instantiate is null."); return null; }
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (comp != null) go = comp.m_gameObject;
			if (go == null)
			{
				// A shallow member-by-member copy: every field, serialized or not, is copied, and
				// reference-type fields such as lists end up shared with the original; Unity
				// copies only serialized data and gives the clone its own lists and arrays.
				Object copy = (Object)CloneShallow(original);
				copy.m_id = new Object().m_id;
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root;
			bool was = World.s_makingAsset;
			World.s_makingAsset = true;
			try { root = CopyTree(go, null, map, pairs); }
			finally { World.s_makingAsset = was; }
			root.m_name = go.m_name + "(Clone)";
			if (position.HasValue) root.m_transform.m_localPosition = position.Value;
			if (rotation.HasValue) root.m_transform.m_localRotation = rotation.Value;
			foreach (var p in pairs) { CopyFields(p.Key, p.Value, map); p.Value.Cloned(); }
			if (!World.s_makingAsset)
			{
				var tree = new List<GameObject>(World.Tree(root));
				foreach (GameObject g in tree) { g.m_asset = false; World.Register(g); }
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components)
						if (c is MonoBehaviour) World.s_behaviours.Add((MonoBehaviour)c);
				foreach (GameObject g in tree)
				{
					if (!g.activeInHierarchy) continue;
					foreach (Component c in g.m_components.ToArray())
						if (c is MonoBehaviour && !c.m_destroyed && g.activeInHierarchy) World.Awaken((MonoBehaviour)c);
				}
			}
			if (comp != null) { Object r; return map.TryGetValue(comp, out r) ? r : null; }
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.m_name);
			dst.m_tag = src.m_tag; dst.m_layer = src.m_layer; dst.m_activeSelf = src.m_activeSelf;
			Transform st = src.m_transform, dt = dst.m_transform;
			dt.m_localPosition = st.m_localPosition; dt.m_localRotation = st.m_localRotation; dt.m_localScale = st.m_localScale;
			if (!ReferenceEquals(parent, null)) { dt.m_parent = parent; parent.m_children.Add(dt); }
			map[src] = dst; map[st] = dt;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = dst;
				dst.m_components.Add(n);
				if (c is Behaviour) ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.m_children) CopyTree(child.m_gameObject, dt, map, pairs);
			return dst;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);
		}

		// Game types copy what Unity serializes (public or [SerializeField], not [NonSerialized]); the stand-ins copy all their fields.
		static FieldInfo[] Fields(Type t)
		{
			FieldInfo[] fs;
			if (s_fields.TryGetValue(t, out fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type x = t; x != null && !IsEngineBase(x); x = x.BaseType)
			{
				bool unityRules = x.Assembly.GetName().Name != "UnityEngine" && !IsStandIn(x.Assembly);
				foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (unityRules)
					{
						if (f.IsNotSerialized) continue;
						if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
						if (!Serializable(f.FieldType)) continue;
					}
					list.Add(f);
				}
			}
			fs = list.ToArray();
			s_fields[t] = fs;
			return fs;
		}

		static bool IsStandIn(Assembly a)
		{
			string n = a.GetName().Name;
			return n == "Plugins" || n == "Boo.Lang";
		}

		static bool Serializable(Type t)
		{
			bool r;
			if (s_serializable.TryGetValue(t, out r)) return r;
			s_serializable[t] = true;
			// Any struct counts as serializable here, with or without [Serializable] and including
			// System structs such as decimal, so such fields are copied; Unity skips them in a
			// clone, leaving their initial value.
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) r = true;
			else if (t.IsArray) r = t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) r = Serializable(t.GetGenericArguments()[0]);
			else if (t.IsValueType) r = true;
			else
			{
				string ns = t.Namespace ?? "";
				r = t.IsSerializable && !ns.StartsWith("System") && !ns.StartsWith("Boo") && !ns.StartsWith("UnityScript") && !t.IsAbstract && !t.IsInterface;
			}
			s_serializable[t] = r;
			return r;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Convert(f.GetValue(src), map, 0));
		}

		static object Convert(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			// Past nine levels of nesting the value is no longer copied, and the clone shares the
			// original object, where Unity's serializer would copy it by value.
			if (depth > 8) return v;
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Convert(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) n.Add(Convert(x, map, depth + 1));
				return n;
			}
			if (Serializable(t) && !(v is Delegate))
			{
				object n = CloneShallow(v);
				foreach (FieldInfo f in Fields(t)) f.SetValue(n, Convert(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}

		static readonly MethodInfo s_memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object CloneShallow(object v) { return s_memberwise.Invoke(v, null); }
	}
}
