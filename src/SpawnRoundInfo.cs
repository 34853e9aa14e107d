/*
 * Carries one gold value as a single-field data object.
 */
using UnityEngine;

public class SpawnRoundInfo
{
    public int GoldValue;

    public SpawnRoundInfo(int _value)
    {
        GoldValue = _value;
    }
}
