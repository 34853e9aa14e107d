/*
 * Sent with the Pulling event: the carried item's mass and whether an item is held.
 */
using UnityEngine;

public class PullingInfo
{
    public MassType ItemMass;
    public bool isHaveItem;

    public PullingInfo(MassType _type, bool _isHaveItem)
    {
        ItemMass = _type;
        isHaveItem = _isHaveItem;
    }
}
