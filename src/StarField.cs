/*
 * Scrolls a star layer's texture sideways from a random offset, with a brightness set once from
 * its depth.
 */
using UnityEngine;

public class StarField : MonoBehaviour {

    private float brightness;
    public float scrollSpeed = 1.0f;
    private Material myMat;
    private Transform myTrans;

	void Start () {
        myMat = renderer.material;
        myTrans = transform;
        // Brightness falls with z: z 0 gives 0.5, z 8 gives 0.25, z 16 gives 0, and all four
        // channels use it.
        brightness = (1 - (myTrans.position.z / 16)) * 0.5f;
        myMat.SetColor("_TintColor", new Color(brightness, brightness, brightness, brightness));
        myMat.mainTextureOffset = new Vector2(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
	}
	
	void Update () {
        myMat.mainTextureOffset += Vector2.right * scrollSpeed * Time.deltaTime;
	}
}
