using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries the inventory list itself, so later changes to the inventory show up through this
/// reference.
/// </summary>
public class UpdateInventoryUI
{
    public List<InventoryItem> ListItem;

    /// <summary>
    /// Use to make sure this inventory is empty
    /// </summary>
    public bool isEmptyInventory;

    public UpdateInventoryUI(List<InventoryItem> _ListItem, bool isEmpty)
    {
        ListItem = _ListItem;
        isEmptyInventory = isEmpty;
    }
}
