/*
 * Starts the material's texture at a random offset and scrolls it along U at scrollSpeed per
 * second.
 */
using UnityEngine;

public class TextureScroller : MonoBehaviour {

    public float scrollSpeed = 1.0f;
    private Material myMat;

	void Start () {
        myMat = renderer.material;
        myMat.mainTextureOffset = new Vector2(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
	}
	
	void Update () {
        myMat.mainTextureOffset += Vector2.right * scrollSpeed * Time.deltaTime;
	}
}
