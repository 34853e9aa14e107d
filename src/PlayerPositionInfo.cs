/*
 * Wraps a single 2D position in a class instance.
 */
using UnityEngine;

public class PlayerPositionInfo
{
    public Vector2 Position;

    public PlayerPositionInfo(Vector2 _Pos)
    {
        Position = _Pos;
    }
    
}
