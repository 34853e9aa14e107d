using UnityEngine;

public class InventoryItem
{
    // The real item will be saved into the inventory
    public Item RealItem;

    // How many items
    public int Amount;

    // Via which we will compare with the used item
    public int Index = -1;

    /// <summary>
    /// Stores the given item reference and count as passed; Index keeps its -1 default until
    /// something assigns it.
    /// </summary>
    public InventoryItem(Item _item, int _amount)
    {
        RealItem = _item;
        Amount = _amount;
    }
}
