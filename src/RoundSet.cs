using UnityEngine;

/// <summary>
/// Per-round spawn weights, meant to be read as chances up to 100.
/// </summary>
[CreateAssetMenu(fileName = "Round Setting", menuName = "Round")]
public class RoundSet : ScriptableObject
{
    // Max. Range Value: Max Chance : 100.0f max = 100.0f percent
    public int BigGoldMaxRange;
    public int BigRockMaxRange;
    public int MediumRockMaxRange;
    public int BigBoneMaxRange;
}
