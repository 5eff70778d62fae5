// Stand-in for the Unity engine: the world of live objects, the lifecycle hooks and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The hooks a script type has, found by reflection whatever their access modifier, cached per type.
	internal sealed class Hooks
	{
		/// <summary>
		/// Only these hooks are looked up. FixedUpdate, OnCollisionExit and any other Unity message
		/// not named here are never called by the frame loop, although Unity calls them.
		/// </summary>
		public MethodInfo Awake, Start, Update, LateUpdate, OnEnable, OnDisable, OnDestroy;
		public MethodInfo OnTriggerEnter, OnTriggerStay, OnTriggerExit, OnCollisionEnter, OnCollisionStay;
		public bool HasPhysics;
		static readonly Dictionary<Type, Hooks> s_cache = new Dictionary<Type, Hooks>();
		public static Hooks Of(Type t)
		{
			Hooks h;
			if (s_cache.TryGetValue(t, out h)) return h;
			h = new Hooks();
			h.Awake = Reflect.Hook(t, "Awake"); h.Start = Reflect.Hook(t, "Start"); h.Update = Reflect.Hook(t, "Update");
			h.LateUpdate = Reflect.Hook(t, "LateUpdate");
			h.OnEnable = Reflect.Hook(t, "OnEnable"); h.OnDisable = Reflect.Hook(t, "OnDisable"); h.OnDestroy = Reflect.Hook(t, "OnDestroy");
			h.OnTriggerEnter = Reflect.Hook(t, "OnTriggerEnter"); h.OnTriggerStay = Reflect.Hook(t, "OnTriggerStay"); h.OnTriggerExit = Reflect.Hook(t, "OnTriggerExit");
			h.OnCollisionEnter = Reflect.Hook(t, "OnCollisionEnter"); h.OnCollisionStay = Reflect.Hook(t, "OnCollisionStay");
			h.HasPhysics = h.OnTriggerEnter != null || h.OnTriggerStay != null || h.OnTriggerExit != null || h.OnCollisionEnter != null || h.OnCollisionStay != null;
			s_cache[t] = h;
			return h;
		}
	}

	internal static class Reflect
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// Methods of that name declared by the script's own types (most derived first), any access.
		public static MethodInfo[] Methods(Type t, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_methods.TryGetValue(t, out byName)) { byName = new Dictionary<string, MethodInfo[]>(); s_methods[t] = byName; }
			MethodInfo[] ms;
			if (byName.TryGetValue(name, out ms)) return ms;
			var list = new List<MethodInfo>();
			var seen = new HashSet<string>();
			for (Type x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component) && x != typeof(Object) && x != typeof(object); x = x.BaseType)
			{
				foreach (MethodInfo m in x.GetMethods(All))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					string sig = string.Join(",", m.GetParameters().Select(p => p.ParameterType.FullName));
					if (seen.Add(sig)) list.Add(m);
				}
			}
			ms = list.ToArray();
			byName[name] = ms;
			return ms;
		}

		public static MethodInfo Hook(Type t, string name)
		{
			MethodInfo[] ms = Methods(t, name);
			foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) return m;
			foreach (MethodInfo m in ms) if (m.GetParameters().Length == 1) return m;
			return null;
		}

		// Converts a message's argument to the parameter's type as Unity's late binding did.
		public static bool Convert(object value, Type t, out object result)
		{
			result = value;
			if (t.IsByRef) t = t.GetElementType();
			if (value == null) { result = t.IsValueType ? Activator.CreateInstance(t) : null; return true; }
			if (t.IsInstanceOfType(value)) return true;
			try
			{
				if (t.IsEnum && value is IConvertible) { result = Enum.ToObject(t, System.Convert.ToInt64(value)); return true; }
				if ((t.IsPrimitive || t == typeof(string) || t == typeof(decimal)) && value is IConvertible)
				{
					result = System.Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
					return true;
				}
			}
			catch (Exception) { return false; }
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static)))
			{
				if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == t && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				{
					result = m.Invoke(null, new object[] { value });
					return true;
				}
			}
			return false;
		}

		// Calls a hook or message target; an exception is printed as Unity's console does, and the caller goes on.
		public static object Call(MonoBehaviour target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}
	}

	internal static class World
	{
		internal static bool s_makingAsset;
		// While a scene is laid out, Awake waits until the whole scene is there, as when Unity loads a scene file.
		internal static List<MonoBehaviour> s_deferred;
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, double>> s_destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static int s_frame;
		internal static double s_time, s_unscaledTime;
		internal static float s_deltaTime;
		internal static string s_levelToLoad;
		internal static AsyncOperation s_levelOp;
		/// <summary>
		/// Each frame adds exactly this much unscaled time, however long the frame really took, so
		/// runs repeat exactly; Unity measures the real time between frames.
		/// </summary>
		internal const float FrameTime = 1f / 60f;

		internal static void Clear()
		{
			s_objects.Clear(); s_behaviours.Clear(); s_pendingStart.Clear(); s_destroyQueue.Clear();
			s_frame = 0; s_time = s_unscaledTime = 0; s_deltaTime = 0f;
			s_levelToLoad = null; s_levelOp = null; s_deferred = null;
			Coroutines.Clear(); Physics.Clear();
		}

		internal static void Register(GameObject go)
		{
			if (go.m_asset) return;
			s_objects.Add(go);
		}

		internal static bool Live(GameObject go) { return !ReferenceEquals(go, null) && !go.m_destroyed && !go.m_asset; }

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + (type == null ? "null" : type.Name));
				return null;
			}
			if (type == typeof(Transform)) return go.m_transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && Live(go))
			{
				s_behaviours.Add(mb);
				if (go.activeInHierarchy) Awaken(mb);
			}
			return c;
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			if (mb.m_awoken) return;
			if (s_deferred != null) { s_deferred.Add(mb); return; }
			mb.m_awoken = true;
			Hooks h = mb.HookSet;
			if (h.Awake != null) Call(mb, h.Awake);
			if (mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) return;
			if (mb.m_enabled) Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			if (!mb.m_started && !mb.m_pendingStart) { mb.m_pendingStart = true; s_pendingStart.Add(mb); }
			if (mb.m_enableCalled) return;
			mb.m_enableCalled = true;
			Hooks h = mb.HookSet;
			if (h.OnEnable != null) Call(mb, h.OnEnable);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_enableCalled) return;
			mb.m_enableCalled = false;
			Hooks h = mb.HookSet;
			if (h.OnDisable != null) Call(mb, h.OnDisable);
		}

		internal static void Call(MonoBehaviour mb, MethodInfo m)
		{
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { null };
			object r = Reflect.Call(mb, m, args);
			IEnumerator e = r as IEnumerator;
			if (e != null && !mb.m_destroyed) Coroutines.Start(mb, e, null);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.m_destroyed || !Live(mb.m_gameObject) || !mb.m_gameObject.activeInHierarchy) return;
			if (!mb.m_awoken) { Awaken(mb); return; }
			if (mb.m_enabled) Enable(mb); else Disable(mb);
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			if (!Live(go)) return;
			bool now = go.activeInHierarchy;
			if (now == was) return;
			ApplyActivation(go, now);
		}

		static void ApplyActivation(GameObject go, bool now)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				if (now)
				{
					if (!go.activeInHierarchy) return;
					if (!mb.m_awoken) Awaken(mb);
					else if (mb.m_enabled) Enable(mb);
				}
				else
				{
					if (go.activeInHierarchy) return;
					Disable(mb);
					Coroutines.StopAll(mb);
				}
			}
			foreach (Transform t in go.m_transform.m_children.ToArray())
			{
				if (t.m_gameObject.m_activeSelf) ApplyActivation(t.m_gameObject, now);
			}
		}

		internal static void QueueDestroy(Object obj, double delay)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, double>(obj, s_time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Component c in go.m_components.ToArray()) DestroyComponent(c);
				foreach (Transform t in go.m_transform.m_children.ToArray()) DestroyNow(t.m_gameObject);
				Transform p = go.m_transform.m_parent;
				if (!ReferenceEquals(p, null)) p.m_children.Remove(go.m_transform);
				go.m_transform.m_destroyed = true;
				go.m_destroyed = true;
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
				DestroyComponent(comp);
				comp.m_gameObject.m_components.Remove(comp);
				return;
			}
			obj.m_destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed || c is Transform) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Disable(mb);
				Coroutines.StopAll(mb);
				if (mb.m_awoken)
				{
					Hooks h = mb.HookSet;
					if (h.OnDestroy != null) Call(mb, h.OnDestroy);
				}
			}
			c.m_destroyed = true;
		}

		internal static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rootOnly = name.StartsWith("/");
			string path = rootOnly ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			for (int i = 0; i < s_objects.Count; i++)
			{
				GameObject go = s_objects[i];
				if (go.m_destroyed || go.m_asset || go.m_name != first) continue;
				if (rootOnly && !ReferenceEquals(go.m_transform.m_parent, null)) continue;
				if (slash < 0)
				{
					if (go.activeInHierarchy) return go;
					continue;
				}
				Transform t = go.m_transform.Find(path.Substring(slash + 1));
				if (!ReferenceEquals(t, null) && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
			}
			return null;
		}

		internal static GameObject FindWithTag(string tag)
		{
			for (int i = 0; i < s_objects.Count; i++)
			{
				GameObject go = s_objects[i];
				// A tag that is not defined simply matches nothing and gives null here, unlike
				// Unity, which throws for an undefined tag.
				if (!go.m_destroyed && !go.m_asset && go.tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}

		internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
		{
			foreach (GameObject go in s_objects.ToArray())
			{
				if (go.m_destroyed || go.m_asset || (!includeInactive && !go.activeInHierarchy)) continue;
				if (type.IsInstanceOfType(go)) { yield return go; continue; }
				foreach (Component c in go.m_components.ToArray())
				{
					if (c.m_destroyed || !type.IsInstanceOfType(c)) continue;
					if (!includeInactive && c is Behaviour && !((Behaviour)c).m_enabled) continue;
					yield return c;
				}
			}
		}

		internal static IEnumerable<Component> InTree(GameObject go, bool includeInactive, Type type)
		{
			if (!includeInactive && !go.activeInHierarchy) yield break;
			foreach (Component c in go.m_components.ToArray()) if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
			foreach (Transform t in go.m_transform.m_children.ToArray())
				foreach (Component c in InTree(t.m_gameObject, includeInactive, type)) yield return c;
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.m_transform.m_children.ToArray())
				foreach (GameObject g in Tree(t.m_gameObject)) yield return g;
		}

		internal static bool TypeNamed(Type t, string name) { return t.Name == name || t.FullName == name; }

		// One frame of the player loop.
		internal static void Frame()
		{
			s_frame++;
			s_unscaledTime += FrameTime;
			s_deltaTime = FrameTime * Time.timeScale;
			s_time += s_deltaTime;
			Input.NewFrame();
			RunStarts();
			// Physics advances once per frame here, and no FixedUpdate hook runs; Unity steps
			// physics on its own fixed timestep, which can run several times in one frame or not
			// at all.
			Physics.Step();
			RunHook(h => h.Update);
			Coroutines.Run();
			RunHook(h => h.LateUpdate);
			EndOfFrame();
		}

		static void RunStarts()
		{
			for (int i = 0; i < s_pendingStart.Count; i++)
			{
				MonoBehaviour mb = s_pendingStart[i];
				if (mb.m_destroyed || mb.m_started || mb.m_gameObject.m_asset) { mb.m_pendingStart = false; continue; }
				if (!mb.isActiveAndEnabled) continue;
				mb.m_started = true;
				mb.m_pendingStart = false;
				Hooks h = mb.HookSet;
				if (h.Start != null) Call(mb, h.Start);
			}
			s_pendingStart.RemoveAll(mb => !mb.m_pendingStart);
		}

		static void RunHook(Func<Hooks, MethodInfo> which)
		{
			int n = s_behaviours.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour mb = s_behaviours[i];
				if (mb.m_destroyed || !mb.m_started) continue;
				MethodInfo m = which(mb.HookSet);
				if (m == null || !mb.m_enabled || !mb.m_gameObject.activeInHierarchy || mb.m_gameObject.m_asset) continue;
				Call(mb, m);
			}
		}

		static void EndOfFrame()
		{
			for (int i = 0; i < s_destroyQueue.Count; i++)
			{
				var e = s_destroyQueue[i];
				if (e.Value > s_time + 1e-9) continue;
				s_destroyQueue.RemoveAt(i--);
				if (!e.Key.m_destroyed) DestroyNow(e.Key);
			}
			if (s_levelToLoad != null)
			{
				if (s_levelOp == null || s_levelOp.allowSceneActivation)
				{
					string name = s_levelToLoad;
					AsyncOperation op = s_levelOp;
					s_levelToLoad = null; s_levelOp = null;
					LoadScene(name);
					if (op != null) { op.m_done = true; }
				}
			}
			Compact();
		}

		static void Compact()
		{
			s_objects.RemoveAll(go => go.m_destroyed || go.m_asset);
			s_behaviours.RemoveAll(mb => mb.m_destroyed || mb.m_gameObject.m_asset);
			Coroutines.Compact();
		}

		internal static void LoadScene(string name)
		{
			foreach (GameObject go in s_objects.ToArray())
			{
				if (go.m_destroyed || go.m_asset || !ReferenceEquals(go.m_transform.m_parent, null) || go.m_keepOnLoad) continue;
				DestroyNow(go);
			}
			s_destroyQueue.RemoveAll(e => e.Key.m_destroyed);
			Compact();
			Host.LoadedScenes.Add(name);
			if (Host.SceneLayout != null)
			{
				var outer = s_deferred;
				s_deferred = new List<MonoBehaviour>();
				try { Host.SceneLayout(name); }
				catch (Exception e) { Debug.LogException(e); }
				var woken = s_deferred;
				s_deferred = outer;
				foreach (MonoBehaviour mb in woken)
					if (!mb.m_destroyed && Live(mb.m_gameObject) && mb.m_gameObject.activeInHierarchy) Awaken(mb);
			}
		}
	}

	internal static class Coroutines
	{
		static List<Coroutine> s_all = new List<Coroutine>();

		internal static void Clear() { s_all.Clear(); }
		internal static void Compact() { s_all.RemoveAll(c => c.m_done); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (Object.IsNull(owner) || !World.Live(owner.m_gameObject) || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (ReferenceEquals(owner, null) ? "" : owner.name) + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_owner = owner; co.m_name = name;
			co.m_stack.Push(routine);
			s_all.Add(co);
			Step(co);
			return co;
		}

		internal static Coroutine StartByName(MonoBehaviour owner, string name, object arg, bool hasArg)
		{
			MethodInfo m = null;
			foreach (MethodInfo x in Reflect.Methods(owner.GetType(), name)) if (x.GetParameters().Length == (hasArg ? 1 : 0)) { m = x; break; }
			if (m == null) foreach (MethodInfo x in Reflect.Methods(owner.GetType(), name)) if (x.GetParameters().Length <= 1) { m = x; break; }
			if (m == null)
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			if (!World.Live(owner.m_gameObject) || !owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				object v;
				Reflect.Convert(arg, m.GetParameters()[0].ParameterType, out v);
				args = new object[] { v };
			}
			object r = Reflect.Call(owner, m, args);
			IEnumerator e = r as IEnumerator;
			if (e != null) return Start(owner, e, name);
			return new Coroutine { m_done = true };
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			for (int i = 0; i < s_all.Count; i++)
			{
				Coroutine c = s_all[i];
				if (!c.m_done && ReferenceEquals(c.m_owner, owner) && which(c)) c.m_done = true;
			}
		}
		internal static void StopAll(MonoBehaviour owner) { Stop(owner, c => true); }

		static void Finish(Coroutine co)
		{
			co.m_done = true;
			if (co.m_waiters == null) return;
			foreach (Coroutine w in co.m_waiters)
			{
				if (w.m_done || !ReferenceEquals(w.m_waitFor, co)) continue;
				w.m_waitFor = null;
				Step(w);
			}
			co.m_waiters = null;
		}

		static void Step(Coroutine co)
		{
			co.m_waitFrame = 0; co.m_waitTime = double.NegativeInfinity; co.m_waitFor = null; co.m_waitAsync = null;
			for (int guard = 0; ; guard++)
			{
				if (co.m_done) return;
				// After 100000 steps with no yield, the coroutine is parked until the next frame;
				// Unity has no such cap, so a loop that never yields would hang the player there.
				if (guard > 100000) { co.m_waitFrame = World.s_frame + 1; return; }
				IEnumerator top = co.m_stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Finish(co); return; }
				if (co.m_done) return;
				if (!moved)
				{
					co.m_stack.Pop();
					if (co.m_stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				if (y == null) { co.m_waitFrame = World.s_frame + 1; return; }
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) { co.m_waitFrame = World.s_frame + 1; co.m_waitTime = World.s_time + w.m_seconds; return; }
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { co.m_stack.Push(nested); continue; }
				Coroutine other = y as Coroutine;
				if (other != null)
				{
					if (other.m_done) continue;
					co.m_waitFor = other;
					if (other.m_waiters == null) other.m_waiters = new List<Coroutine>();
					other.m_waiters.Add(co);
					return;
				}
				AsyncOperation op = y as AsyncOperation;
				if (op != null && !op.isDone) { co.m_waitAsync = op; return; }
				// Any other yielded object, whatever its type, resumes the coroutine on the next
				// frame; in Unity some yield instructions, such as WaitForEndOfFrame, resume it
				// later in the same frame.
				co.m_waitFrame = World.s_frame + 1;
				return;
			}
		}

		internal static void Run()
		{
			int n = s_all.Count;
			for (int i = 0; i < n; i++)
			{
				Coroutine co = s_all[i];
				if (co.m_done || co.m_waitFor != null) continue;
				if (co.m_waitAsync != null)
				{
					if (co.m_waitAsync.isDone) Step(co);
					continue;
				}
				if (World.s_frame >= co.m_waitFrame && World.s_time >= co.m_waitTime - 1e-7) Step(co);
			}
		}
	}

	internal static class Messages
	{
		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (Object.IsNull(go)) return;
			int n = SendTo(go, name, value, hasValue);
			if (n == 0 && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (Object.IsNull(go)) return;
			int n = 0;
			foreach (GameObject g in World.Tree(go).ToArray()) n += SendTo(g, name, value, hasValue);
			if (n == 0 && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		static int SendTo(GameObject go, string name, object value, bool hasValue)
		{
			if (go.m_destroyed || !go.activeInHierarchy) return 0;
			int n = 0;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				MethodInfo[] ms = Reflect.Methods(mb.GetType(), name);
				if (ms.Length == 0) continue;
				MethodInfo target = null; object[] args = null;
				if (hasValue)
				{
					foreach (MethodInfo m in ms)
					{
						ParameterInfo[] ps = m.GetParameters();
						if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { target = m; args = new object[] { value }; break; }
					}
					if (target == null) foreach (MethodInfo m in ms)
					{
						ParameterInfo[] ps = m.GetParameters();
						object v;
						if (ps.Length == 1 && Reflect.Convert(value, ps[0].ParameterType, out v)) { target = m; args = new object[] { v }; break; }
					}
				}
				if (target == null) foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) { target = m; args = null; break; }
				if (target == null)
				{
					n++;
					Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + "\nCalling function " + name + (hasValue ? " with a parameter of type " + (value == null ? "null" : value.GetType().Name) : " with no parameters") + " but the function requires " + ms[0].GetParameters().Length + ".");
					continue;
				}
				n++;
				object r = Reflect.Call(mb, target, args);
				IEnumerator e = r as IEnumerator;
				if (e != null && !mb.m_destroyed) Coroutines.Start(mb, e, null);
			}
			return n;
		}
	}
}
