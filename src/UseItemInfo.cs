using UnityEngine;

/// <summary>
/// Index must match the InventoryItem.Index of the slot being used, or removal finds nothing.
/// </summary>
public class UseItemInfo
{
    public Item ItemToUse;

    public int Index; // Via which we will compare with the used item

    public UseItemInfo(Item _item, int _index)
    {
        ItemToUse = _item;
        Index = _index;
    }
}
