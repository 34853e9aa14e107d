using UnityEngine;

/// <summary>
/// Stretches the sprite to fill the orthographic camera view on every frame, so window resizes are
/// followed.
/// </summary>
public class BackgroundScaler : MonoBehaviour
{
    private float WorldWidth; // The world corresponding to the width of the screen
    private float WorldHeight; // The world corresponding to the height of the screen
    private float width; // Background picture width
    private float height; // Background image height

    SpriteRenderer sprite;
    void Start()
    {
        // The scale is reset before reading bounds so that width and height are the sprite's
        // unscaled size.
        transform.localScale = Vector3.one; // Zoom to 100%
        sprite = GetComponent<SpriteRenderer>();
        width = sprite.bounds.size.x; // Background picture width
        height = sprite.bounds.size.y; // Background image height

    }

    void Update()
    {
        WorldHeight = Camera.main.orthographicSize * 2.0f; // Run-time actual screen height, the implementation of the world
        // The world width follows from the aspect ratio, e.g. orthographicSize 5 at 1920x1080
        // gives height 10 and width about 17.78.
        WorldWidth = WorldHeight / Screen.height * Screen.width; //Real-time screen width, the world
                                                                 // The scale of the size of.
                                                                 // Don't get confused WorldWidth with width!
                                                                 // WorldWidth matching the width of the current screen size, is the world, the actual size should match the background image size
                                                                 // width is the image itself, is a fixed value
        transform.localScale = new Vector3(WorldWidth / width, WorldHeight / height); // We are dynamic calculation size background image to the current screen size is the format
    }
}
