// Stand-in for the Unity engine: colliders, rigidbodies, collisions and ray casts.
using System.Collections.Generic;

namespace UnityEngine {

	public abstract class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger;

		public abstract Bounds bounds { get; }

		internal Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; !(t is null); t = t.parentTrans) {
					Rigidbody body = t.go.GetComponent<Rigidbody>();
					if (!(body is null))
						return body;
				}
				return null;
			}
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;

		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				float size = 2 * radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
				return new Bounds(transform.position, Vector3.one * size);
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		public override Bounds bounds {
			get {
				// The box ignores the transform's rotation. Unity's bounds are the world box
				// around the rotated collider.
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) {
			// The position is ignored, so no spin results. Unity also adds torque for a force off
			// the centre of mass.
			AddForce(force, mode);
		}
	}

	public struct ContactPoint {
		public Vector3 point { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision {
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
		public Vector3 point { get; internal set; }
	}

	public static class Physics {
		internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
			if (ignore) {
				ignored.Add((layer1, layer2));
				ignored.Add((layer2, layer1));
			} else {
				ignored.Remove((layer1, layer2));
				ignored.Remove((layer2, layer1));
			}
		}

		public static RaycastHit[] RaycastAll(Ray ray) {
			return Cast(ray, 0, float.PositiveInfinity);
		}

		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance) {
			return Cast(ray, radius, maxDistance);
		}

		static RaycastHit[] Cast(Ray ray, float radius, float maxDistance) {
			// Each collider's bounds, grown by the radius, are tested instead of its shape. A ray
			// starting inside a box hits it at distance 0, whereas Unity skips colliders the ray
			// starts inside.
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider col in Colliders()) {
				Bounds b = col.bounds;
				b.extents += Vector3.one * radius;
				float distance = b.Enter(ray);
				if (distance >= 0 && distance <= maxDistance)
					hits.Add(new RaycastHit { collider = col, distance = distance, point = ray.GetPoint(distance) });
			}
			return hits.ToArray();
		}

		static List<Collider> Colliders() {
			List<Collider> found = new List<Collider>();
			foreach (GameObject obj in Host.objects)
				if (obj.activeInHierarchy)
					foreach (Component c in obj.components)
						if (c is Collider col && col.enabled)
							found.Add(col);
			return found;
		}

		// One physics step: bodies move, then overlapping pairs get their messages.
		internal static void Step() {
			// Bodies move by velocity alone, with no gravity or drag as Unity applies. Only
			// OnTriggerStay and OnCollisionEnter are sent, never the Enter/Exit trigger or
			// Stay/Exit collision messages. Pairs need no rigidbody, unlike Unity.
			foreach (GameObject obj in Host.objects.ToArray()) {
				Rigidbody body = obj.activeInHierarchy ? obj.GetComponent<Rigidbody>() : null;
				if (!(body is null))
					obj.transform.position += body.velocity * Time.deltaTime;
			}
			List<Collider> cols = Colliders();
			Bounds[] bounds = cols.ConvertAll(c => c.bounds).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> triggers = new List<(Collider, Collider)>(), enters = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++) {
				for (int j = i + 1; j < cols.Count; j++) {
					Collider a = cols[i], b = cols[j];
					if (ignored.Contains((a.gameObject.layer, b.gameObject.layer)) || !bounds[i].Intersects(bounds[j]))
						continue;
					Rigidbody bodyA = a.attachedRigidbody;
					if (!(bodyA is null) && ReferenceEquals(bodyA, b.attachedRigidbody))
						continue;
					if (a.isTrigger || b.isTrigger) {
						triggers.Add((a, b));
					} else {
						now.Add((a, b));
						if (!touching.Contains((a, b)))
							enters.Add((a, b));
					}
				}
			}
			touching = now;
			foreach ((Collider a, Collider b) in triggers) {
				Send(a, "OnTriggerStay", b);
				Send(b, "OnTriggerStay", a);
			}
			foreach ((Collider a, Collider b) in enters) {
				Bounds ba = a.bounds, bb = b.bounds;
				Vector3 point = (Max(ba.min, bb.min) + Min(ba.max, bb.max)) * 0.5f;
				Send(a, "OnCollisionEnter", Hit(b, point));
				Send(b, "OnCollisionEnter", Hit(a, point));
			}
			// A collider switched off by a message loses its contacts, as in Unity.
			touching.RemoveWhere(pair => !Touchable(pair.Item1) || !Touchable(pair.Item2));
		}

		static bool Touchable(Collider col) {
			return col.enabled && !col.destroyed && col.gameObject.activeInHierarchy;
		}

		static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)); }
		static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }

		static Collision Hit(Collider other, Vector3 point) {
			return new Collision { collider = other, contacts = new[] { new ContactPoint { point = point, otherCollider = other } } };
		}

		// The message goes to the collider's object and to the object of a rigidbody above it.
		static void Send(Collider col, string message, object arg) {
			GameObject target = col.gameObject;
			Rigidbody body = col.attachedRigidbody;
			foreach (GameObject obj in new[] { target, body is null || ReferenceEquals(body.gameObject, target) ? null : body.gameObject }) {
				if (obj is null || obj.destroyed || !obj.activeInHierarchy)
					continue;
				foreach (Component c in obj.components.ToArray())
					if (c is MonoBehaviour mb)
						Host.Call(mb, message, arg);
			}
		}

		internal static void Reset() {
			touching.Clear();
		}
	}
}
