/*
 * Sent with TakeGoldSuccess; HookSystem sends 0 when an item is destroyed.
 */
using UnityEngine;

public class SuccessInfo 
{
    public int Value;

    public SuccessInfo(int _value)
    {
        Value = _value;
    }
}
