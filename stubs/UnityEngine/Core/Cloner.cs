// Stand-in for Unity's Instantiate: a deep copy of an object tree with its components' serialized fields
// (public or [SerializeField], of a type Unity serializes; all fields of the engine stand-ins), references into the copied tree re-pointed
// at the copy; Awake/OnEnable run on the copy before Instantiate returns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly Engine = typeof(Object).Assembly;
		static readonly MethodInfo MemberwiseCloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 pos, Quaternion rot, bool worldStays)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
			if (srcRoot == null)
			{
				var copy = (Object)MemberwiseCloneMethod.Invoke(original, null);
				copy.SetNewId();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Host.Suspend();
			GameObject root = null;
			try
			{
				root = CopyTree(srcRoot, map);
				root.name = srcRoot.name + "(Clone)";
				foreach (var kv in map.ToArray())
					if (kv.Key is Component sc) CopyFields(sc, (Component)kv.Value, map);
				if (parent != null) root.transform.SetParent(parent, worldStays);
				if (setPose) { root.transform.position = pos; root.transform.rotation = rot; }
			}
			finally { Host.Resume(root); }
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name, false, src.transform is RectTransform);
			map[src] = g;
			map[src.transform] = g.transform;
			g.m_activeSelf = src.m_activeSelf;
			g.tag = src.tag; g.layer = src.layer;
			foreach (var c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				var nc = (Component)Resources.Create(c.GetType());
				nc.name = c.name;
				Host.Attach(g, nc);
				map[c] = nc;
			}
			foreach (var child in src.transform.m_children)
			{
				var cg = CopyTree(child.gameObject, map);
				cg.transform.m_parent = g.transform;
				g.transform.m_children.Add(cg.transform);
			}
			return g;
		}

		static bool Serialized(FieldInfo f, bool engine)
		{
			if (f.IsStatic || f.IsInitOnly && !engine || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !engine) return false;
			return engine || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Host.SerializedType(f.FieldType);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == Engine;
				foreach (var f in t.GetFields(Flags))
				{
					if (!Serialized(f, engine)) continue;
					if (t == typeof(Transform) && (f.Name == "m_parent" || f.Name == "m_children")) continue;
					f.SetValue(dst, Copy(f.GetValue(src), map, engine));
				}
			}
		}

		// a field value in the copy: objects of the copied tree mapped, serializable plain objects and collections copied
		static object Copy(object v, Dictionary<object, object> map, bool engine)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object) return v;
			var type = v.GetType();
			if (type.IsValueType) return v;
			if (v is Array arr)
			{
				var et = type.GetElementType();
				if (et.IsPrimitive || et == typeof(string) || et.IsEnum) return arr.Clone();
				var na = Array.CreateInstance(et, arr.Length);
				map[v] = na;
				for (int i = 0; i < arr.Length; i++) na.SetValue(Copy(arr.GetValue(i), map, engine), i);
				return na;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(type);
				map[v] = nl;
				foreach (var e in (IList)v) nl.Add(Copy(e, map, engine));
				return nl;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && type.Assembly != typeof(object).Assembly)
			{
				var c = MemberwiseCloneMethod.Invoke(v, null);
				map[v] = c;
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(Flags))
						if (!f.IsStatic) f.SetValue(c, Copy(f.GetValue(v), map, engine));
				return c;
			}
			return v;
		}
	}
}
