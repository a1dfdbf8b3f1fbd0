// Stand-in for the Unity engine: the transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {
		internal Transform parentTrans;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTrans; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				SetParent(value);
				position = pos;
				rotation = rot;
			}
		}

		internal void SetParent(Transform value) {
			if (!(parentTrans is null))
				parentTrans.children.Remove(this);
			parentTrans = value;
			if (!(value is null))
				value.children.Add(this);
		}

		public Transform root {
			get { return parentTrans is null ? this : parentTrans.root; }
		}

		public Vector3 lossyScale {
			get { return parentTrans is null ? localScale : Vector3.Scale(parentTrans.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentTrans is null ? localPosition : parentTrans.TransformPoint(localPosition); }
			set { localPosition = parentTrans is null ? value : parentTrans.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTrans is null ? localRotation : parentTrans.rotation * localRotation; }
			set { localRotation = parentTrans is null ? value : Quaternion.Inverse(parentTrans.rotation) * value; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Matrix4x4 worldToLocalMatrix {
			get { return new Matrix4x4(InverseTransformPoint); }
		}

		public Vector3 TransformPoint(Vector3 point) {
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 s = lossyScale;
			return Vector3.Scale(new Vector3(1 / s.x, 1 / s.y, 1 / s.z), Quaternion.Inverse(rotation) * (point - position));
		}

		// Moves along the local axes.
		public void Translate(Vector3 translation) {
			position += rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt(Vector3 worldPosition) {
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 1e-10f)
				rotation = Quaternion.LookRotation(direction, Vector3.up);
		}
	}
}
