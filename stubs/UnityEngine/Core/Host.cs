// Stand-in for Unity's engine core: the object registry, the component lifecycle and the fixed-step frame loop
// (Awake/OnEnable/Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, camera callbacks, OnGUI, end-of-frame Destroy),
// scene loading and the log. The host program (stubs/UnityPlayer) and the tests drive it through
// Reset/LoadAssemblies/LoadScene/LoadSceneText/Run/Frame/FindPath/Output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// ---- options (set by the host program or a test) ----
		public static string ScenesDir = ".";
		public static readonly List<string> ResourceDirs = new List<string>();
		public static string DataDir = Path.Combine(Path.GetTempPath(), "unityplayer-data");
		public static string PrefsFile;
		public static bool Echo = true;        // copy log lines to standard output
		public static readonly List<string> Output = new List<string>();

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<GameObject> s_pendingDestroy = new List<GameObject>();
		static readonly List<Component> s_pendingDestroyComp = new List<Component>();
		static readonly List<KeyValuePair<float, Object>> s_timedDestroy = new List<KeyValuePair<float, Object>>();
		static readonly List<GameObject> s_suspended = new List<GameObject>();
		static int s_suspend;
		static bool s_quit;

		public static void WriteLine(string text)
		{
			var line = "[" + Time.frameCount + "] " + text;
			lock (Output)
			{
				Output.Add(line);
				if (Echo) Console.WriteLine(line);
			}
		}

		// Clears all global state: objects, time, input, prefs, coroutines, invokes, scene, log, and the folder options
		// (ScenesDir, ResourceDirs, PrefsFile; DataDir and Echo stay).
		public static void Reset()
		{
			foreach (var g in s_objects.ToArray()) { g.m_destroyed = true; foreach (var c in g.m_components) c.m_destroyed = true; }
			s_objects.Clear(); s_pendingDestroy.Clear(); s_pendingDestroyComp.Clear(); s_timedDestroy.Clear();
			s_suspended.Clear(); s_suspend = 0; s_quit = false;
			Coroutines.Reset(); Invokes.Reset(); Time.Reset(); Input.Reset(); PlayerPrefs.Reset();
			Resources.Reset(); SceneManagement.SceneManager.Reset(); InputFile.Reset();
			// The screen size is a fixed 960 by 640 after Reset and is not read from any window or
			// display as in Unity.
			Screen.s_width = 960; Screen.s_height = 640;
			Messages.ResetReports();
			ScenesDir = "."; ResourceDirs.Clear(); PrefsFile = null;
			Output.Clear();
		}

		// ---- registry ----
		internal static void Register(GameObject g) { s_objects.Add(g); }
		internal static void Attach(GameObject g, Component c) { c.m_gameObject = g; g.m_components.Add(c); }
		internal static IEnumerable<GameObject> SceneObjects() { return s_objects.Where(g => !g.m_destroyed).ToArray(); }
		public static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.m_parent == null); }

		internal static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				var t = FindPath(name, false);
				return t != null && t.activeInHierarchy ? t : null;
			}
			return SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		// an object by path "A/B/C" (a leading '/' is allowed), active or not; also a plain name anywhere
		public static GameObject FindPath(string path, bool anyDepth = true)
		{
			var p = path.TrimStart('/');
			int i = p.IndexOf('/');
			string first = i < 0 ? p : p.Substring(0, i);
			foreach (var r in Roots().Where(g => g.name == first))
			{
				var t = i < 0 ? r.transform : r.transform.Find(p.Substring(i + 1));
				if (t != null) return t.gameObject;
			}
			if (anyDepth)
				foreach (var g in SceneObjects())
					if (g.transform.Path().EndsWith("/" + p)) return g;
			return null;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (type == typeof(GameObject)) return SceneObjects().Where(g => g.activeInHierarchy).Cast<Object>().ToArray();
			return SceneObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.m_components)
				.Where(c => type.IsInstanceOfType(c) && !c.m_destroyed)
				.Cast<Object>().ToArray();
		}

		static bool s_loaded;
		// loads the game and stand-in assemblies that sit beside the program (they're found by name in scene files)
		public static void LoadAssemblies()
		{
			if (s_loaded) return;
			s_loaded = true;
			foreach (var n in new[] { "Plugins", "Android", "weltaRex", "braribexADUnity" })
				try { Assembly.Load(n); } catch (Exception) { }
		}

		static readonly Dictionary<string, Type> s_typeCache = new Dictionary<string, Type>();
		// a type by full or short name, in every loaded assembly
		public static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			Type t;
			if (s_typeCache.TryGetValue(name, out t)) return t;
			LoadAssemblies();
			var asms = AppDomain.CurrentDomain.GetAssemblies();
			foreach (var a in asms) { t = a.GetType(name, false); if (t != null) break; }
			if (t == null)
				foreach (var a in asms)
				{
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
					t = types.FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x))
						?? types.FirstOrDefault(x => x.Name == name && !x.IsNested)
						?? types.FirstOrDefault(x => x.Name == name);
					if (t != null) break;
				}
			if (t != null) s_typeCache[name] = t;
			return t;
		}

		// ---- components and lifecycle ----
		internal static Component AddComponent(GameObject g, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: " + (type == null ? "unknown type" : type.FullName) + " is not a component type");
				return null;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && g.GetComponent(req) == null && !req.IsAbstract) AddComponent(g, req);
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(g.transform)) return g.transform;
				var nt = (Transform)Activator.CreateInstance(type, true);
				var old = g.transform;
				nt.m_gameObject = g; nt.m_parent = old.m_parent;
				nt.localPosition = old.localPosition; nt.localRotation = old.localRotation; nt.localScale = old.localScale;
				nt.m_children.AddRange(old.m_children);
				foreach (var c in old.m_children) c.m_parent = nt;
				if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = nt;
				g.ReplaceTransform(nt);
				old.m_destroyed = true;
				return nt;
			}
			var comp = (Component)Activator.CreateInstance(type, true);
			InitSerialized(comp, 0);
			Attach(g, comp);
			if (s_suspend > 0) { if (!s_suspended.Contains(g)) s_suspended.Add(g); }
			else Refresh(g);
			return comp;
		}

		// As Unity's serializer leaves them, the serialized fields (public or [SerializeField]) of a project's
		// script are never null: "" for strings, empty arrays and lists, new instances of [Serializable] classes.
		internal static void InitSerialized(object o, int depth)
		{
			if (depth > 6) return;
			for (var t = o.GetType(); t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (f.GetValue(o) != null) continue;
					var ft = f.FieldType;
					object v = null;
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray && ft.GetArrayRank() == 1 && Serializable(ft.GetElementType())) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Serializable(ft.GetGenericArguments()[0])) v = Activator.CreateInstance(ft);
					else if (PlainSerializable(ft) && ft.GetConstructor(Type.EmptyTypes) != null) { v = Activator.CreateInstance(ft); InitSerialized(v, depth + 1); }
					if (v != null) f.SetValue(o, v);
				}
		}
		static bool PlainSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !t.IsGenericType;
		}
		// whether Unity's serializer keeps a field of type t (Instantiate copies only those of a project's script)
		internal static bool SerializedType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return Serializable(t) || (t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false));
		}
		static bool Serializable(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Assembly == typeof(Object).Assembly) || PlainSerializable(t);
		}

		// while suspended (scene build, Instantiate) no Awake/OnEnable runs; Resume runs them for what was built
		internal static void Suspend() { s_suspend++; }
		internal static void Resume(GameObject root)
		{
			if (root != null && !s_suspended.Contains(root)) s_suspended.Add(root);
			if (--s_suspend > 0) return;
			var list = s_suspended.ToArray(); s_suspended.Clear();
			foreach (var g in list) if (!g.m_destroyed) Refresh(g);
		}

		// brings every behaviour under g up to date with its active/enabled state (Awake, OnEnable, OnDisable)
		internal static void Refresh(GameObject g)
		{
			if (g == null || g.m_isAsset) return;
			if (s_suspend > 0) { if (!s_suspended.Contains(g)) s_suspended.Add(g); return; }
			foreach (var t in g.transform.Walk())
			{
				var go = t.gameObject;
				if (go.m_destroyed) continue;
				foreach (var c in go.m_components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || mb.m_destroyed) continue;
					if (go.activeInHierarchy && !mb.m_awoken) { mb.m_awoken = true; Messages.Call(mb, "Awake"); }
					if (mb.m_destroyed) continue;
					bool should = mb.m_enabled && go.activeInHierarchy;
					if (should && !mb.m_onEnabled) { mb.m_onEnabled = true; Messages.Call(mb, "OnEnable"); }
					else if (!should && mb.m_onEnabled) { mb.m_onEnabled = false; Messages.Call(mb, "OnDisable"); }
				}
				if (!go.activeInHierarchy) { Coroutines.StopAll(go); }
			}
		}

		internal static void SetActive(GameObject g, bool value)
		{
			if (g.m_activeSelf == value) return;
			g.m_activeSelf = value;
			Refresh(g);
		}
		internal static void EnabledChanged(Behaviour b, bool wasActive) { if (b.m_gameObject != null) Refresh(b.m_gameObject); }
		internal static void ParentChanged(GameObject g, bool wasActive) { if (g.activeInHierarchy != wasActive) Refresh(g); }

		internal static void DontDestroyOnLoad(Object target)
		{
			var g = target as GameObject ?? (target as Component)?.gameObject;
			// For an object under a parent, this marks its root as kept. Unity warns that
			// DontDestroyOnLoad only works for root objects and keeps nothing.
			if (g != null) g.transform.root.gameObject.m_dontDestroy = true;
		}

		// ---- destroy ----
		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj)) return;
			if (t > 0f) { s_timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); return; }
			if (obj is GameObject g) { if (!s_pendingDestroy.Contains(g)) s_pendingDestroy.Add(g); }
			else if (obj is Component c) { if (!s_pendingDestroyComp.Contains(c)) s_pendingDestroyComp.Add(c); }
			else obj.m_destroyed = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject g) DestroyTree(g);
			else if (obj is Transform tr) DestroyTree(tr.gameObject);
			else if (obj is Component c) DestroyComponent(c);
			else obj.m_destroyed = true;
		}

		static void DestroyTree(GameObject g)
		{
			if (g.m_destroyed) return;
			var all = g.transform.Walk().Select(t => t.gameObject).ToList();
			foreach (var go in all)
				foreach (var c in go.m_components.ToArray())
					if (c is MonoBehaviour mb && mb.m_onEnabled) { mb.m_onEnabled = false; Messages.Call(mb, "OnDisable"); }
			foreach (var go in all)
				foreach (var c in go.m_components.ToArray())
					if (c is MonoBehaviour mb && mb.m_awoken) Messages.Call(mb, "OnDestroy");
			var tr = g.transform;
			if (tr.m_parent != null) { tr.m_parent.m_children.Remove(tr); tr.m_parent = null; }
			foreach (var go in all)
			{
				go.m_destroyed = true;
				foreach (var c in go.m_components) { c.m_destroyed = true; if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); Invokes.Cancel(mb, null); } }
				s_objects.Remove(go);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed || c.m_gameObject == null) return;
			if (c is MonoBehaviour mb)
			{
				if (mb.m_onEnabled) { mb.m_onEnabled = false; Messages.Call(mb, "OnDisable"); }
				if (mb.m_awoken) Messages.Call(mb, "OnDestroy");
				Coroutines.StopAll(mb); Invokes.Cancel(mb, null);
			}
			c.m_gameObject.m_components.Remove(c);
			c.m_destroyed = true;
		}

		static void EndOfFrameDestroy()
		{
			for (int i = s_timedDestroy.Count - 1; i >= 0; i--)
				if (s_timedDestroy[i].Key <= Time.time) { var o = s_timedDestroy[i].Value; s_timedDestroy.RemoveAt(i); Destroy(o, 0f); }
			while (s_pendingDestroy.Count > 0 || s_pendingDestroyComp.Count > 0)
			{
				var comps = s_pendingDestroyComp.ToArray(); s_pendingDestroyComp.Clear();
				foreach (var c in comps) DestroyComponent(c);
				var gos = s_pendingDestroy.ToArray(); s_pendingDestroy.Clear();
				foreach (var g in gos) DestroyTree(g);
			}
		}

		// destroys everything that is not kept by DontDestroyOnLoad (a scene change)
		internal static void ClearScene()
		{
			foreach (var g in Roots().ToArray()) if (!g.m_dontDestroy) DestroyTree(g);
			Coroutines.Sweep(); Invokes.Sweep();
		}

		// ---- the frame loop ----
		internal static void RequestQuit() { s_quit = true; }
		public static bool QuitRequested { get { return s_quit; } }

		// Loads a scene file (Reset first for a clean run). name: a scene NAME in ScenesDir or a path to a .scene file.
		public static void LoadScene(string nameOrFile)
		{
			if (File.Exists(nameOrFile) && nameOrFile.EndsWith(".scene")) { ScenesDir = Path.GetDirectoryName(Path.GetFullPath(nameOrFile)); nameOrFile = Path.GetFileNameWithoutExtension(nameOrFile); }
			SceneManagement.SceneManager.LoadNow(nameOrFile, -1);
		}
		// Loads scene text directly (tests), as scene `name`.
		public static void LoadSceneText(string name, string text) { SceneManagement.SceneManager.LoadText(name, text); }

		// Runs up to n frames; stops early after Application.Quit(). Returns the number of frames run.
		public static int Run(int frames)
		{
			int n = 0;
			while (n < frames && !s_quit) { Frame(); n++; }
			return n;
		}

		// Called once at the end of a run: OnApplicationQuit, prefs saved.
		public static void Shutdown()
		{
			foreach (var mb in Behaviours(false)) Messages.Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		internal static List<MonoBehaviour> Behaviours(bool enabledOnly)
		{
			var l = new List<MonoBehaviour>();
			foreach (var r in Roots().ToArray())
				foreach (var t in r.transform.Walk())
				{
					if (!t.gameObject.activeInHierarchy) continue;
					foreach (var c in t.gameObject.m_components)
						if (c is MonoBehaviour mb && !mb.m_destroyed && (!enabledOnly || mb.m_onEnabled)) l.Add(mb);
				}
			return l;
		}

		static void CallAll(string message, bool startedOnly)
		{
			foreach (var mb in Behaviours(true))
			{
				if (mb.m_destroyed || !mb.m_onEnabled || (startedOnly && !mb.m_started)) continue;
				Messages.Call(mb, message);
			}
		}

		// the camera callbacks of each enabled camera's scripts, as when it renders (nothing is drawn; OnRenderImage
		// gets blank textures of the screen's size)
		static void RenderCameras()
		{
			foreach (var cam in Object.FindObjectsOfType<Camera>())
			{
				if (!cam.isActiveAndEnabled) continue;
				var scripts = cam.gameObject.m_components.OfType<MonoBehaviour>().ToArray();
				foreach (var message in new[] { "OnPreRender", "OnPostRender" })
					foreach (var mb in scripts)
						if (mb.m_onEnabled && !mb.m_destroyed) Messages.Call(mb, message);
				foreach (var mb in scripts)
				{
					var m = mb.m_onEnabled && !mb.m_destroyed ? Messages.Find(mb.GetType(), "OnRenderImage", 2) : null;
					if (m == null) continue;
					var source = new RenderTexture { m_width = Screen.width, m_height = Screen.height };
					var destination = new RenderTexture { m_width = Screen.width, m_height = Screen.height };
					try { m.Invoke(mb, new object[] { source, destination }); }
					catch (TargetInvocationException e) { Messages.Report(e.InnerException ?? e, mb, m.Name); }
				}
			}
		}

		public static void Frame()
		{
			// Each frame advances by the fixed Time.Step, so deltaTime, unscaledTime and
			// realtimeSinceStartup never follow the wall clock as they do in Unity. A run of n
			// frames always covers n steps, with game time scaled by timeScale.
			Time.frameCount++;
			Time.unscaledDeltaTime = Time.Step;
			Time.deltaTime = Time.Step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += Time.Step;
			Time.realtimeSinceStartup += Time.Step;

			Input.NewFrame();
			InputFile.Apply(Time.frameCount);
			if (s_quit) return;

			// Start before the first Update
			foreach (var mb in Behaviours(true))
				if (!mb.m_started && mb.m_onEnabled && !mb.m_destroyed) { mb.m_started = true; Messages.Call(mb, "Start"); }

			// fixed steps due by this frame's time
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.s_inFixed = true;
				try { CallAll("FixedUpdate", true); Coroutines.Step(Coroutines.Phase.Fixed); }
				finally { Time.s_inFixed = false; }
			}
			CallAll("Update", true);
			Coroutines.Step(Coroutines.Phase.Update);
			Invokes.Step();
			SceneManagement.SceneManager.StepAsync();
			CallAll("LateUpdate", true);
			RenderCameras();
			CallAll("OnGUI", true);
			EndOfFrameDestroy();
			Coroutines.Step(Coroutines.Phase.EndOfFrame);
			EndOfFrameDestroy();
			SceneManagement.SceneManager.ApplyPending();
		}
	}
}
