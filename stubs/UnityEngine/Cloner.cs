// Stand-in for the Unity engine: Object.Instantiate's copying (internal).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly s_Engine = typeof(Object).Assembly;

		internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (original is Component oc) source = oc.gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (source == null)
			{
				Object copy = (Object)Create(original.GetType());
				map[original] = copy;
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}

			GameObject clone;
			Engine.s_Building++;
			try
			{
				clone = CloneTree(source, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component c && !(c is Transform))
						CopyFields(c, pair.Value, map);
				clone.name = source.name + "(Clone)";
				Transform t = clone.transform;
				if (parent != null) t.SetParent(parent, worldPositionStays);
				if (position.HasValue) t.position = position.Value;
				if (rotation.HasValue) t.rotation = rotation.Value;
			}
			finally { Engine.s_Building--; }
			if (Engine.s_Building == 0) Engine.RefreshTree(clone);
			return original is GameObject ? clone : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name);
			if (src.transform is RectTransform) dst.UpgradeToRect();
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.transform.CopyLocal(src.transform);
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)Create(c.GetType());
				dst.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform ch in src.transform.m_Children)
			{
				if (ch.m_GameObject.m_Destroyed) continue;
				GameObject cc = CloneTree(ch.m_GameObject, map);
				cc.transform.m_Parent = dst.transform;
				dst.transform.m_Children.Add(cc.transform);
			}
			return dst;
		}

		static object Create(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		// Engine types copy all their fields; game types copy what Unity serializes (public or [SerializeField]).
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == s_Engine;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsLiteral) continue;
					if (!engine)
					{
						if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
						if (!Serialized(f.FieldType)) continue;
					}
					f.SetValue(dst, CloneValue(f.GetValue(src), map));
				}
			}
		}

		static bool Serialized(Type t)
		{
			// Any struct counts as serialized here, while Unity copies a custom struct only if it
			// is marked Serializable.
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			// Nested arrays and lists pass here, while Unity does not serialize a collection of
			// collections.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			return t.Assembly == s_Engine || (t.IsDefined(typeof(SerializableAttribute), false) && !IsFramework(t));
		}

		static bool IsFramework(Type t) { return t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System")); }

		static object CloneValue(object v, Dictionary<object, object> map)
		{
			// A null stays null here, whereas Unity fills a null field of a serializable class
			// with a new instance when it copies it.
			if (v == null) return null;
			if (v is Object uo) return map.TryGetValue(uo, out object mapped) ? mapped : uo;
			Type t = v.GetType();
			if (t.IsValueType || v is string || v is Type) return v;
			if (v is Delegate d) return Rebind(d, map);
			// Shared references and cycles become one shared copy here, while Unity's plain
			// serialization gives each field its own copy.
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object item in (IList)v) nl.Add(CloneValue(item, map));
				return nl;
			}
			if (v is IDictionary dict && t.IsGenericType)
			{
				IDictionary nd = (IDictionary)Activator.CreateInstance(t);
				map[v] = nd;
				foreach (DictionaryEntry e in dict) nd[CloneValue(e.Key, map)] = CloneValue(e.Value, map);
				return nd;
			}
			if (t.Assembly == s_Engine || (t.IsDefined(typeof(SerializableAttribute), false) && !IsFramework(t)))
			{
				object copy = Create(t);
				map[v] = copy;
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(Fields))
						if (!f.IsLiteral) f.SetValue(copy, CloneValue(f.GetValue(v), map));
				return copy;
			}
			return v;
		}

		static Delegate Rebind(Delegate d, Dictionary<object, object> map)
		{
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList())
			{
				Delegate next = part;
				if (part.Target is Object o && map.TryGetValue(o, out object mapped))
					next = Delegate.CreateDelegate(part.GetType(), mapped, part.Method);
				result = Delegate.Combine(result, next);
			}
			return result;
		}
	}
}
