using UnityEngine;

/// <summary>
/// Stretches the rope sprite so its height equals the distance between the two end points.
/// </summary>
public class Rope : MonoBehaviour
{
    public Transform StartPos;
    public Transform EndPos;
    LineRenderer line;
    SpriteRenderer render;
    // Start is called before the first frame update
    void Start()
    {
        render = GetComponent<SpriteRenderer>();
    }

    Vector3 size = Vector3.zero;
    // Update is called once per frame
    void Update()
    {
        // The sprite must use tiled or sliced draw mode for a size change to take effect.
        var distance = Vector2.Distance(StartPos.position, EndPos.position);
        size.Set(render.size.x, distance, 0);
        render.size = size;
    }
}
