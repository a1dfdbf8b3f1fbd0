// Stand-in for the Unity engine: the host's side. It registers scenes, prefabs, resources and
// input axes, loads scenes, runs frames with the keys held in each, and keeps the labels drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		// Where the game's log lines and the host's own lines go.
		public static Action<string> Log = Console.WriteLine;
		// The labels drawn in the last frame.
		public static List<Label> Labels { get; private set; } = new List<Label>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static readonly Dictionary<int, (string, Action)> scenes = new Dictionary<int, (string, Action)>();
		static readonly List<(GameObject, double)> destroys = new List<(GameObject, double)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public long frame;
			public double time;
		}

		// Starts a new run: no objects, time at zero, the same random numbers, prefs read from dataPath.
		public static void Reset(string dataPath) {
			foreach (GameObject obj in objects.ToArray())
				Remove(obj);
			scenes.Clear();
			Resources.entries.Clear();
			Input.axes.Clear();
			Input.NextFrame(new KeyCode[0]);
			Physics.ignored.Clear();
			Physics.Reset();
			destroys.Clear();
			routines.Clear();
			Random.Reset();
			PlayerPrefs.Reset();
			Time.frameCount = 0;
			Application.pendingLevel = null;
			Application.quitting = false;
			Directory.CreateDirectory(dataPath);
			Application.dataPath = dataPath;
		}

		public static void AddScene(int index, string name, Action build) {
			scenes[index] = (name, build);
		}

		public static void AddResource(string name, Object prefab) {
			Resources.entries[name] = prefab;
		}

		public static void AddAxis(string name, KeyCode negative, KeyCode positive) {
			Input.axes[name] = (new[] { negative }, new[] { positive });
		}

		public static void AddButton(string name, KeyCode key) {
			Input.axes[name] = (new KeyCode[0], new[] { key });
		}

		// Takes an object and its children out of every scene: it is only copied by Instantiate.
		public static GameObject Prefab(GameObject obj) {
			foreach (GameObject o in Subtree(obj)) {
				o.isPrefab = true;
				objects.Remove(o);
			}
			return obj;
		}

		internal static int SceneIndex(string name) {
			foreach (KeyValuePair<int, (string, Action)> scene in scenes)
				if (scene.Value.Item1 == name)
					return scene.Key;
			throw new ArgumentException("No scene named " + name);
		}

		public static void LoadScene(string name) {
			LoadScene(SceneIndex(name));
		}

		// Every object not kept by DontDestroyOnLoad goes; the scene is built, then woken.
		public static void LoadScene(int index) {
			Application.pendingLevel = null;
			foreach (GameObject obj in objects.ToArray())
				if (!obj.destroyed && !obj.transform.root.go.keep)
					Remove(obj);
			Physics.Reset();
			(string name, Action build) = scenes[index];
			Application.loadedLevel = index;
			Log("scene " + name);
			int first = objects.Count;
			building = true;
			build();
			building = false;
			Wake(objects.GetRange(first, objects.Count - first));
		}

		// One frame with these keys held. Returns false once the game has quit.
		public static bool Frame(params KeyCode[] keys) {
			Input.NextFrame(keys);
			Time.frameCount++;
			foreach (MonoBehaviour mb in Behaviours()) {
				if (!mb.started && Live(mb)) {
					mb.started = true;
					Call(mb, "Start");
				}
			}
			Physics.Step();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb))
					Call(mb, "Update");
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && Time.frameCount >= r.frame && Time.time >= r.time - 1e-4)
					Step(r);
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb))
					Call(mb, "LateUpdate");
			UpdateVisibility();
			Labels = new List<Label>();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Live(mb))
					Call(mb, "OnGUI");
			foreach ((GameObject obj, double time) in destroys.ToArray()) {
				if (Time.time >= time - 1e-4) {
					destroys.Remove((obj, time));
					Remove(obj);
				}
			}
			if (Application.pendingLevel.HasValue)
				LoadScene(Application.pendingLevel.Value);
			if (Application.quitting) {
				Quit();
				return false;
			}
			return true;
		}

		// The end of the run: OnApplicationQuit on every object, then the prefs are written.
		public static void Quit() {
			foreach (MonoBehaviour mb in Behaviours(true))
				Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static bool Live(MonoBehaviour mb) {
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours(bool all = false) {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject obj in objects)
				if (all || obj.activeInHierarchy)
					foreach (Component c in obj.components)
						if (c is MonoBehaviour mb)
							found.Add(mb);
			return found;
		}

		static void UpdateVisibility() {
			// Only the main camera counts, and with no main camera every renderer is invisible. In
			// Unity, a renderer seen by any camera, the editor's included, counts as visible.
			Camera cam = Camera.main;
			Plane[] planes = cam is null ? null : GeometryUtility.CalculateFrustumPlanes(cam);
			foreach (GameObject obj in objects.ToArray()) {
				foreach (Component c in obj.components.ToArray()) {
					if (!(c is Renderer rend))
						continue;
					bool was = rend.isVisible;
					rend.isVisible = obj.activeInHierarchy && rend.enabled && planes != null && GeometryUtility.TestPlanesAABB(planes, rend.bounds);
					if (was && !rend.isVisible && obj.activeInHierarchy)
						obj.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		internal static List<GameObject> Subtree(GameObject root) {
			List<GameObject> found = new List<GameObject> { root };
			for (int i = 0; i < found.Count; i++)
				foreach (Transform child in found[i].transform.children)
					found.Add(child.go);
			return found;
		}

		// Awake once on every behaviour of each active object, then OnEnable on those still active.
		internal static void Wake(List<GameObject> objs) {
			foreach (GameObject obj in objs) {
				if (obj.destroyed || !obj.activeInHierarchy)
					continue;
				foreach (Component c in obj.components.ToArray()) {
					if (c is MonoBehaviour mb && !mb.awoken) {
						mb.awoken = true;
						Call(mb, "Awake");
					}
				}
			}
			foreach (GameObject obj in objs) {
				if (obj.destroyed || !obj.activeInHierarchy)
					continue;
				foreach (Component c in obj.components.ToArray()) {
					if (c is MonoBehaviour mb && mb.awoken && mb.enabled && !mb.enableSent && obj.activeInHierarchy) {
						mb.enableSent = true;
						Call(mb, "OnEnable");
					}
				}
			}
		}

		// An object that went inactive: OnDisable where OnEnable was sent, and its coroutines stop.
		internal static void Sleep(GameObject root) {
			foreach (GameObject obj in Subtree(root)) {
				foreach (Component c in obj.components.ToArray()) {
					if (c is MonoBehaviour mb) {
						routines.RemoveAll(r => ReferenceEquals(r.owner, mb));
						if (mb.enableSent) {
							mb.enableSent = false;
							Call(mb, "OnDisable");
						}
					}
				}
			}
		}

		// Calls a message method, found by name on the behaviour's own type, of any visibility.
		internal static void Call(MonoBehaviour mb, string name, object arg = null) {
			Type type = mb.GetType();
			MethodInfo method;
			if (!methods.TryGetValue((type, name), out method)) {
				method = Array.Find(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == name && m.DeclaringType != typeof(MonoBehaviour) && m.GetParameters().Length <= 1);
				methods[(type, name)] = method;
			}
			// An exception thrown by a game method is not wrapped and leaves Host.Frame, ending
			// the run, whereas Unity logs it and carries on with the frame.
			if (method != null)
				method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			// Only WaitForSeconds is told apart here. Any other yielded value, a nested
			// IEnumerator or Coroutine included, waits a single frame, whereas Unity runs those to
			// their end first.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = Time.frameCount + 1;
			r.time = Time.time + (wait == null ? 0 : wait.seconds);
		}

		internal static void Destroy(GameObject obj, float t) {
			destroys.Add((obj, Time.time + t));
		}

		static void Remove(GameObject root) {
			if (!(root.transform.parentTrans is null))
				root.transform.parentTrans.children.Remove(root.transform);
			// Objects are dropped without OnDisable or OnDestroy, which Unity would call on their
			// behaviours.
			foreach (GameObject obj in Subtree(root)) {
				obj.destroyed = true;
				objects.Remove(obj);
				foreach (Component c in obj.components) {
					c.destroyed = true;
					routines.RemoveAll(r => ReferenceEquals(r.owner, c));
				}
			}
		}

		// Copies an object with its children and components; references inside the copied
		// hierarchy are pointed at the copy. A component original returns the copy's component.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			foreach (Object made in map.Values)
				if (made is Component c)
					Remap(c, map);
			if (copy.activeSelf)
				Wake(Subtree(copy));
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			Transform t = copy.transform, s = source.transform;
			t.SetParent(parent);
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			map[source] = copy;
			map[s] = t;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component made = (Component)c.Clone();
				made.go = copy;
				made.OnCloned();
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in s.children)
				Copy(child.go, t, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(c);
					// Only fields holding an Object or an Object array are pointed at the copy,
					// while Unity also remaps references inside lists and serializable classes.
					if (value is Object obj && map.ContainsKey(obj)) {
						field.SetValue(c, map[obj]);
					} else if (value is Object[] array) {
						Array copied = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
						for (int i = 0; i < array.Length; i++)
							copied.SetValue(array[i] != null && map.ContainsKey(array[i]) ? map[array[i]] : array[i], i);
						field.SetValue(c, copied);
					}
				}
			}
		}
	}
}
