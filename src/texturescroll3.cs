using UnityEngine;
public class texturescroll3 : MonoBehaviour
{
    float scrollSpeed = -0.05f; //Scroll speed of the texture in the Y direction
    Renderer rend; //Reference to the renderer of the object

    // Start is called before the first frame update
    void Start()
    {
        // Needs a Renderer on this object, because Update uses it every frame.
        rend = GetComponent<Renderer>();
    }


    void Update()
    {
        float offset = Time.time * scrollSpeed; //Scroll the texture using the power of mathematics!
        // Only Y moves: at -0.05, the offset is (0, -1) after 20 seconds. Reading material gives
        // this renderer its own copy.
        rend.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
    }
}
