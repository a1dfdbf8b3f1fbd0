// Stand-in for the Unity engine: camera, renderers, materials, particles, animation and the GUI.
// Nothing is drawn: each is a plain holder of what the code sets, and labels are recorded.
using System.Collections.Generic;

namespace UnityEngine {

	public static class Screen {
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static bool showCursor { get; set; } = true;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f, farClipPlane = 1000;

		public float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		public static Camera main {
			get {
				GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
				return obj is null ? null : obj.GetComponent<Camera>();
			}
		}
	}

	public static class GeometryUtility {
		// Six planes facing into the camera's view.
		public static Plane[] CalculateFrustumPlanes(Camera camera) {
			Transform t = camera.transform;
			Vector3 pos = t.position, fwd = t.forward, up = t.up, right = t.right;
			float tanV = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), tanH = tanV * camera.aspect;
			return new[] {
				new Plane(right + fwd * tanH, pos), new Plane(-right + fwd * tanH, pos),
				new Plane(up + fwd * tanV, pos), new Plane(-up + fwd * tanV, pos),
				new Plane(fwd, pos + fwd * camera.nearClipPlane), new Plane(-fwd, pos + fwd * camera.farClipPlane)
			};
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) {
			foreach (Plane p in planes) {
				Vector3 e = bounds.extents;
				Vector3 corner = bounds.center + new Vector3(p.normal.x >= 0 ? e.x : -e.x, p.normal.y >= 0 ? e.y : -e.y, p.normal.z >= 0 ? e.z : -e.z);
				if (Vector3.Dot(p.normal, corner) + p.distance < 0)
					return false;
			}
			return true;
		}
	}

	public class Material {
		readonly Dictionary<string, Color> colours = new Dictionary<string, Color>();
		public Vector2 mainTextureOffset { get; set; }

		public Material() {
		}

		public Material(Material source) {
			colours = new Dictionary<string, Color>(source.colours);
			mainTextureOffset = source.mainTextureOffset;
		}

		public Color color {
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string propertyName, Color colour) {
			colours[propertyName] = colour;
		}

		public Color GetColor(string propertyName) {
			Color colour;
			colours.TryGetValue(propertyName, out colour);
			return colour;
		}
	}

	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public bool isVisible { get; internal set; }
		public Material[] materials { get; set; } = { new Material() };

		public Material material {
			// This returns the shared instance. Unity's material getter gives the renderer its own
			// copy on first use.
			get { return materials[0]; }
			set { materials[0] = value; }
		}

		// A unit cube scaled with the transform.
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}

		internal override void OnCloned() {
			materials = System.Array.ConvertAll(materials, m => new Material(m));
			isVisible = false;
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class SkinnedMeshRenderer : Renderer {
	}

	public class TrailRenderer : Renderer {
		public float time, startWidth;
	}

	public class LineRenderer : Renderer {
		public Color startColor;

		public void SetColors(Color start, Color end) {
			// The end colour is ignored here, unlike Unity, which sets both ends.
			startColor = start;
		}
	}

	public class Mesh {
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];

		public void Clear() {
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}

		public void RecalculateNormals() {
		}
	}

	public class MeshFilter : Component {
		public Mesh mesh { get; set; } = new Mesh();

		internal override void OnCloned() {
			mesh = new Mesh();
		}
	}

	public class ParticleSystem : Component {
		public float startSize { get; set; } = 1;
		// How many particles were emitted in all.
		public int particleCount { get; private set; }

		public void Emit(int count) {
			particleCount += count;
		}

		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color color) {
			// Position, velocity, size, lifetime and colour are all ignored; only the count grows.
			particleCount++;
		}
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetFloat(string name, float value) {
			values[name] = value;
		}

		public void SetBool(string name, bool value) {
			values[name] = value;
		}
	}

	public struct Keyframe {
		public float time, value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve {
		readonly Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		// Linear between keys, held flat outside them.
		public float Evaluate(float time) {
			// Unity's curves use each key's tangents, so they are smooth between keys rather than
			// linear.
			if (keys.Length == 0)
				return 0;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				if (time <= keys[i].time) {
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	public class Texture {
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture {
	}

	public class Font {
	}

	public enum TextAnchor { UpperLeft, UpperCenter, MiddleLeft, MiddleCenter, LowerCenter }

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
	}

	public static class GUI {
		public static Color color { get; set; } = Color.white;

		public static void Label(Rect position, string text, GUIStyle style) {
			Host.Labels.Add(new Label { text = text, colour = style.normal.textColor });
		}

		public static void DrawTexture(Rect position, Texture image) {
		}
	}

	// What one GUI.Label drew in the last frame.
	public class Label {
		public string text;
		public Color colour;
	}
}
