// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull(Object obj) {
			return obj is null || obj.destroyed;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object obj) {
			return !IsNull(obj);
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		internal Object Clone() {
			return (Object)MemberwiseClone();
		}

		public static Object Instantiate(Object original) {
			return Host.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Host.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0) {
			// Only a GameObject is accepted, so a component passed here throws
			// InvalidCastException. Unity can also destroy a single component.
			Host.Destroy((GameObject)obj, t);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).keep = true;
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, keep, isPrefab;
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parentTrans is null || transform.parentTrans.go.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (isPrefab || Host.building)
				return;
			if (!was && activeInHierarchy)
				Host.Wake(Host.Subtree(this));
			else if (was && !activeInHierarchy)
				Host.Sleep(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			// Unlike Unity, nothing here runs the new component's Awake or OnEnable.
			T component = new T();
			component.go = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T GetComponentInChildren<T>() {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>();
			foreach (GameObject obj in Host.Subtree(this)) {
				if (!includeInactive && !obj.activeInHierarchy)
					continue;
				foreach (Component c in obj.components)
					if (c is T t)
						found.Add(t);
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb)
					Host.Call(mb, methodName);
		}

		public static GameObject Find(string name) {
			// Only an exact name matches in this stub. Unity also accepts a path of names joined
			// by '/'.
			return Host.objects.Find(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			// A tag that is not defined gives null in this stub. Unity throws for an undefined
			// tag.
			return Host.objects.Find(o => o.activeInHierarchy && o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.objects.FindAll(o => o.activeInHierarchy && o.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject {
			get { return go; }
		}

		public Transform transform {
			get { return go.transform; }
		}

		public override string name {
			get { return go.name; }
			set { go.name = value; }
		}

		public string tag {
			get { return go.tag; }
			set { go.tag = value; }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public T GetComponent<T>() {
			return go.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return go.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			go.SendMessage(methodName, options);
		}

		// Called on a copy made by Instantiate, so it can stop sharing what must be its own.
		internal virtual void OnCloned() {
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain flag in this stub, so setting it sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, enableSent;

		public void StartCoroutine(IEnumerator routine) {
			Host.StartCoroutine(this, routine);
		}

		public static void print(object message) {
			Debug.Log(message);
		}

		internal override void OnCloned() {
			awoken = started = enableSent = false;
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
