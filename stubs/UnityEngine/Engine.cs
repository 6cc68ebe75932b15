// Stand-in for the Unity engine: object registry, messages and the frame loop (internal).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<GameObject> s_Assets = new List<GameObject>();
		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static int s_Building;
		internal static bool s_InFrame;
		internal static string s_CurrentScene;
		internal static string s_PendingLoad;
		internal static AsyncOperation s_PendingAsync;

		struct PendingDestroy
		{
			public Object obj;
			public double time;
		}
		static readonly List<PendingDestroy> s_PendingDestroy = new List<PendingDestroy>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		static bool IsLive(GameObject go) { return s_Building == 0 && !go.m_IsAsset && !go.m_Destroyed; }
		static bool IsEnabled(Component c) { return !(c is Behaviour b) || b.enabled; }

		// Awake on first activation, OnEnable/OnDisable whenever "active and enabled" changes.
		internal static void Refresh(Component c)
		{
			GameObject go = c.m_GameObject;
			if (go == null || c.m_Destroyed || !IsLive(go)) return;
			bool act = go.activeInHierarchy;
			if (act && !c.m_Awoken)
			{
				c.m_Awoken = true;
				Send(c, "Awake", null);
				if (c.m_Destroyed || go.m_Destroyed) return;
				act = go.activeInHierarchy;
			}
			bool want = act && c.m_Awoken && IsEnabled(c);
			if (want && !c.m_EnableSent)
			{
				c.m_EnableSent = true;
				Send(c, "OnEnable", null);
			}
			else if (!want && c.m_EnableSent)
			{
				c.m_EnableSent = false;
				Send(c, "OnDisable", null);
			}
			if (!act && c is MonoBehaviour mb) Scheduler.StopOwner(mb);
		}

		internal static void RefreshTree(GameObject go)
		{
			if (!IsLive(go)) return;
			foreach (Component c in go.m_Components.ToArray()) Refresh(c);
			foreach (Transform child in go.transform.m_Children.ToArray()) RefreshTree(child.gameObject);
		}

		static void WakeAll()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (IsLive(go))
					foreach (Component c in go.m_Components.ToArray()) Refresh(c);
		}

		internal static void Build(Action build)
		{
			s_Building++;
			try { if (build != null) build(); }
			finally { s_Building--; }
			if (s_Building == 0) WakeAll();
		}

		// Messages
		static MethodInfo FindMethod(Type type, string name)
		{
			var key = (type, name);
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
					if (found == null || m.GetParameters().Length == 0) found = m;
				}
				if (found != null) break;
			}
			s_Methods[key] = found;
			return found;
		}

		internal static bool HasMethod(object target, string name) { return FindMethod(target.GetType(), name) != null; }

		static object Call(object target, MethodInfo m, object arg)
		{
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			object result = null;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			catch (ArgumentException e) { Debug.LogException(e); return null; }
			return result;
		}

		internal static void Send(object target, string message, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), message);
			if (m == null) return;
			object result = Call(target, m, arg);
			if (result is IEnumerator routine && target is MonoBehaviour mb)
				Scheduler.Start(mb, routine, message);
		}

		internal static object CallByName(object target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null)
			{
				Debug.LogError("Trying to call method " + target.GetType().Name + "." + name + " which does not exist.");
				return null;
			}
			return Call(target, m, arg);
		}

		internal static void SendToBehaviours(GameObject go, string message, object arg)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour && c.m_EnableSent && !c.m_Destroyed)
					Send(c, message, arg);
		}

		// Lookup
		internal static List<Object> FindObjects(Type type, bool firstOnly)
		{
			List<Object> found = new List<Object>();
			bool wantObjects = type.IsAssignableFrom(typeof(GameObject));
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (wantObjects) found.Add(go);
				else
					foreach (Component c in go.m_Components)
						if (!c.m_Destroyed && type.IsInstanceOfType(c)) { found.Add(c); if (firstOnly) return found; }
				if (firstOnly && found.Count > 0) return found;
			}
			return found;
		}

		internal static GameObject FindActive(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool rooted = path[0] == '/';
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Destroyed || go.name != parts[0] || !go.activeInHierarchy) continue;
				if (rooted && go.transform.m_Parent != null) continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
				{
					Transform next = null;
					foreach (Transform ch in t.m_Children)
						if (!ch.m_GameObject.m_Destroyed && ch.m_GameObject.name == parts[i] && ch.m_GameObject.activeInHierarchy) { next = ch; break; }
					t = next;
				}
				if (t != null) return t.m_GameObject;
			}
			return null;
		}

		// Destroy
		internal static void QueueDestroy(Object obj, float delay)
		{
			s_PendingDestroy.Add(new PendingDestroy { obj = obj, time = Time.s_Time + delay });
		}

		static void ProcessDestroys()
		{
			if (s_PendingDestroy.Count == 0) return;
			List<Object> due = new List<Object>();
			s_PendingDestroy.RemoveAll(p =>
			{
				if (p.time > Time.s_Time + 1e-4) return false;
				due.Add(p.obj);
				return true;
			});
			foreach (Object o in due) DestroyNow(o);
			s_Objects.RemoveAll(g => g.m_Destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c)
			{
				if (c.m_EnableSent) { c.m_EnableSent = false; Send(c, "OnDisable", null); }
				if (c.m_Awoken) Send(c, "OnDestroy", null);
				Kill(c);
				if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
			}
			else
			{
				if (obj is ScriptableObject) Send(obj, "OnDestroy", null);
				obj.m_Destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform ch in go.transform.m_Children) Collect(ch.m_GameObject, all);
		}

		static void DestroyGameObject(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(root, all);
			foreach (GameObject go in all)
				foreach (Component c in go.m_Components.ToArray())
					if (c.m_EnableSent) { c.m_EnableSent = false; Send(c, "OnDisable", null); }
			foreach (GameObject go in all)
				foreach (Component c in go.m_Components.ToArray())
					if (c.m_Awoken && !c.m_Destroyed) Send(c, "OnDestroy", null);
			foreach (GameObject go in all)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) Kill(c);
			}
			Transform parent = root.transform.m_Parent;
			if (parent != null) parent.m_Children.Remove(root.transform);
			s_Assets.Remove(root);
		}

		static void Kill(Component c)
		{
			c.m_Destroyed = true;
			if (c is MonoBehaviour mb)
			{
				Scheduler.StopOwner(mb);
				Scheduler.CancelInvoke(mb, null);
			}
		}

		// Scenes
		internal static bool LoadScene(string name)
		{
			if (name == null || !s_Scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
				return false;
			}
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroy)
					DestroyGameObject(go);
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_CurrentScene = name;
			Build(build);
			return true;
		}

		// The frame: Start, mouse, Update, Invoke and coroutines, LateUpdate, end of frame, destroys, scene load.
		internal static void Frame()
		{
			s_InFrame = true;
			try
			{
				Time.Advance();
				AsyncOperation op = s_PendingAsync;
				if (op != null && op.m_StartFrame < Time.frameCount && op.progress < 0.9f) op.progress = 0.9f;
				RunStarts();
				MouseEvents();
				SendAll("Update");
				// Unity reports trigger contacts in the physics step before Update; here they come
				// after it, and FixedUpdate is never sent.
				Triggers();
				Scheduler.RunInvokes();
				Scheduler.RunCoroutines(false);
				SendAll("LateUpdate");
				Scheduler.RunCoroutines(true);
				ProcessDestroys();
				if (s_PendingLoad != null)
				{
					string scene = s_PendingLoad;
					s_PendingLoad = null;
					LoadScene(scene);
				}
				else if (op != null && op == s_PendingAsync && op.progress >= 0.9f && op.allowSceneActivation)
				{
					s_PendingAsync = null;
					LoadScene(op.m_Scene);
					op.progress = 1f;
					op.isDone = true;
				}
			}
			finally { s_InFrame = false; }
		}

		static void RunStarts()
		{
			for (int round = 0; round < 100; round++)
			{
				bool any = false;
				foreach (GameObject go in s_Objects.ToArray())
				{
					if (go.m_Destroyed || !go.activeInHierarchy) continue;
					foreach (Component c in go.m_Components.ToArray())
					{
						if (!c.m_EnableSent || c.m_Started || c.m_Destroyed) continue;
						c.m_Started = true;
						any = true;
						Send(c, "Start", null);
					}
				}
				if (!any) break;
			}
		}

		static void SendAll(string message)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
					if (c.m_Started && c.m_EnableSent && !c.m_Destroyed)
						Send(c, message, null);
			}
		}

		static readonly HashSet<(Collider2D, Collider2D)> s_Contacts = new HashSet<(Collider2D, Collider2D)>();

		// OnTriggerEnter2D to both sides when two colliders, one a trigger, start to overlap.
		static void Triggers()
		{
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (c is Collider2D col && !c.m_Destroyed && col.enabled) all.Add(col);
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					// No Rigidbody2D is needed here, unlike Unity; and only Enter is sent, never
					// Stay or Exit.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (s_Contacts.Contains((a, b))) continue;
					SendToBehaviours(a.gameObject, "OnTriggerEnter2D", b);
					SendToBehaviours(b.gameObject, "OnTriggerEnter2D", a);
				}
			s_Contacts.Clear();
			s_Contacts.UnionWith(now);
		}

		static void MouseEvents()
		{
			// Only OnMouseDown is sent; Unity also sends OnMouseUp, OnMouseDrag, OnMouseEnter and
			// the rest.
			if (!Input.GetMouseButtonDown(0)) return;
			Camera cam = Camera.main;
			if (cam == null) return;
			Collider2D hit = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
			if (hit != null) SendToBehaviours(hit.gameObject, "OnMouseDown", null);
		}

		internal static void Pause(bool paused)
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.activeInHierarchy)
					SendToBehaviours(go, "OnApplicationPause", paused);
		}

		internal static void Reset()
		{
			s_Building = 0;
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyGameObject(go);
			foreach (GameObject go in s_Assets.ToArray())
				if (!go.m_Destroyed) DestroyGameObject(go);
			s_Objects.Clear();
			s_Assets.Clear();
			s_PendingDestroy.Clear();
			s_PendingLoad = null;
			s_PendingAsync = null;
			s_Contacts.Clear();
			s_CurrentScene = null;
			Scheduler.Clear();
		}
	}
}
