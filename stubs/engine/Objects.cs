// Stand-in for Unity (UnityEngine): the object model -- Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform. Not the engine; only the members the game's scripts use,
// with Unity's activation, destruction and copying rules. The frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		// Unity's "fake null": a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { if (!(obj is null)) Engine.QueueDestroy(obj); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Cloner.Clone(src);
			// The rotation argument is ignored; Unity applies it to the copy.
			copy.transform.position = position;
			Engine.Activate(copy);
			if (original is GameObject) return copy;
			return copy.GetComponent(original.GetType());
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		/// <summary>Prefabs and loaded assets are outside the scene: they never run and Find skips them.</summary>
		internal bool asset;
		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Engine.Register(this);
			transform = new Transform();
			Attach(transform);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || asset) return false;
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelfValue || t.gameObject.asset) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			if (value) { activeSelfValue = true; Engine.Activate(this); }
			else { Engine.Deactivate(this); activeSelfValue = false; }
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		internal IEnumerable<T> All<T>() where T : class
		{
			foreach (Component c in components.ToArray()) if (c is T t && !c.destroyed) yield return t;
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			if (c is Transform rt)
			{
				// A RectTransform takes the place of the plain Transform, keeping parent and children.
				rt.CopyFrom(transform);
				components.Remove(transform);
				transform = rt;
				Attach(rt);
				return rt;
			}
			Attach(c);
			if (activeInHierarchy) Engine.Activate(this);
			return c;
		}

		/// <summary>The active object of that name in the scene ("a/b" looks for b under a).</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.Objects())
			{
				if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.name == parts[i];
				}
				if (ok) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal bool awoken, started, enabledNow;
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		internal void CopyFrom(Transform t)
		{
			localPosition = t.localPosition;
			localScale = t.localScale;
			_parent = t._parent;
			if (_parent != null) _parent.children[_parent.children.IndexOf(t)] = this;
			children.AddRange(t.children);
			foreach (Transform c in children) c._parent = this;
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		internal void SetParentQuiet(Transform p)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
		}
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			bool isActive = gameObject.activeInHierarchy;
			// Only activation is signalled: moving an active object under an inactive parent sends
			// nothing, whereas Unity calls OnDisable on its components.
			if (isActive && !wasActive) Engine.Activate(gameObject);
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform t = _parent; t != null; t = t._parent)
					s = new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, s.z * t.localScale.z);
				return s;
			}
		}

		/// <summary>World position: the parent's position plus the parent's lossyScale times localPosition.</summary>
		public Vector3 position
		{
			get
			{
				if (_parent == null) return localPosition;
				Vector3 pp = _parent.position, ps = _parent.lossyScale;
				// No rotation is modelled; Unity's position and lossyScale also apply the parents'
				// rotations.
				return new Vector3(pp.x + ps.x * localPosition.x, pp.y + ps.y * localPosition.y, pp.z + ps.z * localPosition.z);
			}
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 pp = _parent.position, ps = _parent.lossyScale;
				localPosition = new Vector3(Div(value.x - pp.x, ps.x), Div(value.y - pp.y, ps.y), Div(value.z - pp.z, ps.z));
			}
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public int childCount { get { return children.Count; } }

		/// <summary>A child by name, or by path "a/b" below this transform; inactive ones too.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
	}
}
