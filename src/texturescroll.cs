using UnityEngine;
public class texturescroll : MonoBehaviour
{
    float scrollSpeed = 0.1f; //Scroll speed of the texture in the X and Y directions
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
        // Both axes move together: at 0.1, the offset is (1, 1) after 10 seconds. Reading material
        // gives this renderer its own copy.
        rend.material.SetTextureOffset("_MainTex", new Vector2(offset,offset));
    }
}
