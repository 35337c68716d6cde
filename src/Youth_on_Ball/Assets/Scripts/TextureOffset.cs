/*
 * Scrolls the main and bump textures together by elapsed time times each speed, so speeds of 0.5
 * give an offset of (5, 5) after ten seconds.
 */
using UnityEngine;

public class TextureOffset : MonoBehaviour {
    public Renderer rend;
    public float scrollSpeed1 = 0.5f;
    public float scrollSpeed2 = 0.5f;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }
    void Update()
    {
        float offset1 = Time.time * scrollSpeed1;
        float offset2 = Time.time * scrollSpeed2;
        rend.material.SetTextureOffset("_MainTex", new Vector2(offset1, offset2));
        rend.material.SetTextureOffset("_BumpMap", new Vector2(offset1, offset2));
    }
}
