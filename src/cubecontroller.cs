using UnityEngine;

/// <summary>
/// Colors are applied to the material's own instance, so each cube highlights independently.
/// </summary>
public class cubecontroller : MonoBehaviour
{
    public Color highlightcolor;
    public Color regularcolor;

    public Renderer rend;



    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // This resets the color every frame, so highlight() must be called again each frame to
        // stay visible.
        rend.material.color = regularcolor;
    }

    public void highlight()
    {
        rend.material.color = highlightcolor;
    }

    public void unhighlight()
    {
        rend.material.color = regularcolor;
    }
}
