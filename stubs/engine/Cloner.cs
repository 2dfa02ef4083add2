// Stand-in for Unity: what Object.Instantiate does -- copies an object tree, each component with its
// serialised (public) field values; references to objects inside the copied tree point to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static GameObject Clone(GameObject src)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (!(pair.Key is Transform) && pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.activeSelfValue = src.activeSelfValue;
			if (src.transform is RectTransform srt) go.AddComponent<RectTransform>().sizeDelta = srt.sizeDelta;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.SetParentQuiet(parent);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children.ToArray())
				if (!child.destroyed) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool standIn = t.Assembly == typeof(Cloner).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					// Private fields of game scripts are skipped even with SerializeField, which
					// Unity copies.
					if (!standIn && !f.IsPublic || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (v is Array a)
			{
				var n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}
}
