/*
 * Bundles what a hook hit reports: the item's transform, mass, score value and interactable, plus
 * optional BBNormal or BBDiamond references.
 */
using UnityEngine;

public class HitInfo 
{
    public Transform ItemTransform;

    // Speed of mass
    public MassType Mass;

    // Score for the take
    public int Value;

    // What kind of item
    public ItemInteractable Interactable;

    // Additional
    public BBNormal BBNormal;
    public BBDiamond BBDiamond;

    /// <summary>
    /// Both extra references default to null, so ordinary items pass only the first four arguments.
    /// </summary>
    public HitInfo(Transform _transform ,MassType _Mass, int _value, ItemInteractable _item, 
        BBNormal _BBNormal = null, BBDiamond _BBDiamond = null)
    {
        ItemTransform = _transform;
        Mass = _Mass;
        Value = _value;
        Interactable = _item;
        BBNormal = _BBNormal;
        BBDiamond = _BBDiamond;
    }
}
