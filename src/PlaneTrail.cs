using UnityEngine;

/// <summary>
/// One cross-section of the trail: the world positions of the two emitter points for one frame.
/// </summary>
[System.Serializable]
public struct VertexPair 
{
	public Vector3 StartPoint;
	public Vector3 EndPoint;
 
	public VertexPair(Vector3 Start, Vector3 End) 
	{
		StartPoint = Start;
		EndPoint = End;
	}
}

/// <summary>
/// Builds a ribbon mesh from a history of the two emitter points. While emitting, each frame moves
/// the stored pairs one slot older and writes the current pair at index 0, then rebuilds the whole
/// strip. The history holds durationInFrames entries, with the newest first.
/// </summary>
public class PlaneTrail : MonoBehaviour
{	
	public bool isEmitting = false;
	
	public int durationInFrames = 32;
	
	public Transform emitterEnd, emitterStart;
	
	private Transform myTrans;
	
	private VertexPair[] segments;
	
	private int currentSegmentCount;
	private int segmentCount;
	
	private Mesh myMesh;
	
	// Use this for initialization
	void Start ()
	{
		// The history length is fixed here. Changing durationInFrames after Start does not resize
		// it.
		segmentCount = durationInFrames;
		
		myTrans = transform;
		
		myMesh = GetComponent<MeshFilter>().mesh;
		
		// Clear fills every slot with the current emitter points, so the trail starts collapsed to
		// zero length at the emitter.
		Clear ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isEmitting) {
			if (currentSegmentCount < segmentCount) {
				currentSegmentCount++;
			}
			// Only the filled slots are shifted, and the oldest one drops off once the count
			// reaches capacity. With 3 of 32 filled, slots 2 and 1 take the values from 1 and 0.
			for (int i = currentSegmentCount - 1; i >= 1; i--) {
				segments [i] = segments [i - 1];
			}
			
			segments [0] = new VertexPair (emitterStart.position, emitterEnd.position);

			UpdateMesh ();
		}
	}
	
	public void Clear ()
	{
		currentSegmentCount = 0;
		
		segments = new VertexPair[segmentCount];
		
		for (int i = 0; i < segments.Length; i++) {
			segments [i] = new VertexPair (emitterStart.position, emitterEnd.position);
		}
	}
	
	void UpdateMesh()
	{		
		// The mesh uses every slot, filled or not. Unfilled slots still hold the positions from
		// Clear.
		Vector3[] vertices = new Vector3[segments.Length * 2];
		Vector2[] uvs = new Vector2[vertices.Length];
		// Each neighbouring pair of cross-sections makes a quad of two triangles. With 32 segments
		// there are 64 vertices and (64 − 2) × 3 = 186 indices, which is 31 quads of 6.
		int[] triangles = new int[Mathf.Max (vertices.Length - 2, 0) * 3];
		
		for (int i = 0; i < segments.Length; i++) {
			// The stored points are in world space, and converting them to local space keeps the
			// ribbon where it was emitted even when this object moves.
			vertices[i * 2] = myTrans.worldToLocalMatrix.MultiplyPoint (segments[i].StartPoint);
			vertices[i * 2 + 1] = myTrans.worldToLocalMatrix.MultiplyPoint (segments[i].EndPoint);
			
			// u runs from 0 at the newest slot to 1 at the last filled slot. With 16 filled, slot
			// 8 gets 0.5, and unfilled slots get values above 1.
			uvs [i * 2] = new Vector2 ((float)i / currentSegmentCount, 0);
			uvs [i * 2 + 1] = new Vector2 ((float)i / currentSegmentCount, 1);
		}
		
		for (int i = 0; i < vertices.Length - 2; i += 2){
			triangles [i * 3] = i;
			triangles [i * 3 + 1] = i + 1;
			triangles [i * 3 + 2] = i + 3;
			
			triangles [i * 3 + 3] = i;
			triangles [i * 3 + 4] = i + 3;
			triangles [i * 3 + 5] = i + 2;
		}

		myMesh.Clear ();
		myMesh.vertices = vertices;
		myMesh.uv = uvs;
		myMesh.triangles = triangles;

		myMesh.RecalculateNormals ();
	}	
}
