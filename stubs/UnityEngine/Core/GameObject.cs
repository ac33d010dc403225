// Stand-in for Unity's GameObject: a named node with a Transform and components, active state, tag/layer,
// lookups (Find, FindGameObjectWithTag, GetComponent*), AddComponent and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_isAsset;          // prefab template / Resources placeholder: outside the scene, no lifecycle
		internal bool m_dontDestroy;
		string m_tag = "Untagged";
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_transform = new Transform();
			Host.Attach(this, m_transform);
			Host.Register(this);
			if (components != null)
				foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset, bool rect)
		{
			this.name = name;
			m_isAsset = asset;
			m_transform = rect ? new RectTransform() : new Transform();
			Host.Attach(this, m_transform);
			if (!asset) Host.Register(this);
		}
		internal void ReplaceTransform(Transform t) { m_components[0] = t; m_transform = t; }

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (var t = m_transform; t != null; t = t.m_parent)
					if (!t.gameObject.m_activeSelf) return false;
				return true;
			}
		}
		/// <summary>
		/// Any int is stored here. Unity's setter rejects a layer outside 0 to 31 with an error.
		/// </summary>
		public int layer { get; set; }
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return m_tag == tag; }
		/// <summary>
		/// Always gives the active scene. Unity instead returns the scene the object belongs to,
		/// such as the DontDestroyOnLoad scene.
		/// </summary>
		public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

		public void SetActive(bool value) { Host.SetActive(this, value); }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActiveRecursively(bool state)
		{
			// every state first, then one Awake/OnEnable/OnDisable pass, so an Awake sees its children active as in Unity
			foreach (var t in m_transform.Walk()) t.gameObject.m_activeSelf = state;
			Host.Refresh(this);
		}
		// a cube (the only primitive the project makes): an object with a BoxCollider, named after the type
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Only a BoxCollider is added. Unity also gives a primitive a MeshFilter and a
			// MeshRenderer.
			var g = new GameObject(type.ToString());
			g.AddComponent<BoxCollider>();
			return g;
		}

		public Component AddComponent(Type componentType) { return Host.AddComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }

		public Component GetComponent(Type type) { return Lookup.First(this, type, false); }
		public T GetComponent<T>() { return (T)(object)Lookup.First(this, typeof(T), false); }
		public Component GetComponent(string type) { var t = Host.FindType(type); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type type) { return Lookup.All(this, type, true).ToArray(); }
		public T[] GetComponents<T>() { return Lookup.All(this, typeof(T), true).Cast<T>().ToArray(); }
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
		public Component GetComponentInChildren(Type type) { return Lookup.InChildren(this, type, false).FirstOrDefault(); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { return Lookup.InChildren(this, type, includeInactive).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return Lookup.InChildren(this, type, false).ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Lookup.InChildren(this, type, includeInactive).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return Lookup.InChildren(this, typeof(T), false).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Lookup.InChildren(this, typeof(T), includeInactive).Cast<T>().ToArray(); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
		public Component GetComponentInParent(Type type) { return Lookup.InParent(this, type, false).FirstOrDefault(); }
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }

		public static GameObject Find(string name) { return Host.Find(name); }
		/// <summary>
		/// A tag that is not defined gives null here, or an empty array below, because this stub
		/// accepts any string as a tag. Unity throws for a tag missing from its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.m_tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.SceneObjects().Where(g => g.activeInHierarchy && g.m_tag == tag).ToArray(); }
	}

	public enum PrimitiveType { Cube = 3 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
