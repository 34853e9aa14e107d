using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Holds at most four slots; a stackable item of a type already held adds to that slot's Amount
/// instead of taking a new slot.
/// </summary>
public class InventorySystem : IInventorySystem
{
    // The list item in the item
    private List<InventoryItem> Inventory = new List<InventoryItem>();
    
    // The limit to hold item
    private int SlotLimit = 4; 

    // Add processing when the user wants to buy new item
    public void AddItem(Item _item)
    {
        // While a slot is free, stackable items merge by Type and non-stackable ones always take a
        // fresh slot.
        if(Inventory.Count < SlotLimit)
        {
            // Check if this Item is Stackable
            if (_item.Stackable)
            {
                // Check our Item if match with the current Type is in our List item
                InventoryItem heldItem = Inventory.Find(t => t.RealItem.Type == _item.Type);
                if (heldItem != null)
                {
                    // If match we add the number of currently amount to specified item that match the same item type
                    heldItem.Amount++;
                }
                else
                {
                    // else create one and add to the List
                    Inventory.Add(new InventoryItem(_item, 1));
                }
            }
            else
            {
                // Set our item to a new Item Slot, but limit until max slot
                Inventory.Add(new InventoryItem(_item, 1));
            }

            // Because we already do the purchase logic so show the indictaor to the UI
            LormeTo.EventDispatcherExtension.PostEvent(EventID.BuyItemSuccess, _item);

            // Update list and display
            LormeTo.EventDispatcherExtension.PostEvent(EventID.UpdateInventory, Inventory);

        }
        else
        {
            // Check our Item if match with the current Type is in our List item
            InventoryItem heldItem = Inventory.Find(t => t.RealItem.Type == _item.Type);
            if(heldItem != null && heldItem.RealItem.Stackable)
            {
                // If match we add the number of currently amount to specified item that match the same item type
                heldItem.Amount++;
                
                // Because we already do the purchase logic so show the indictaor to the UI
                LormeTo.EventDispatcherExtension.PostEvent(EventID.BuyItemSuccess, _item);

                // Update list and display
                LormeTo.EventDispatcherExtension.PostEvent(EventID.UpdateInventory, Inventory);

                return;
            }
            // FullInventory remind
            LormeTo.EventDispatcherExtension.PostEvent(EventID.FullInventory);

        }

    }

    /// <summary>
    /// This part is for doing anything after the player
    /// use the specified item
    /// </summary>
    /// <param name="_item">Item we pass into it</param>
    public void RemoveItem (UseItemInfo _item)
    {
        if(_item.ItemToUse.Stackable)
        {
            // Check the current index of the specified item
            // if match, we can use it because it will
            // return NULL if we dont match the index
            InventoryItem heldItem = Inventory.Find(t => t.Index == _item.Index);
            if (heldItem != null)
            {
                // Remove the amount from 1 from the specified item
                heldItem.Amount--;

                // If Amount < 1 we need to remove from list item
                if (heldItem.Amount < 1)
                {
                    // An emptied slot is removed and reported with its Index, not as a full list
                    // update.
                    Inventory.Remove(heldItem);
                    // Update UI EquipmentTransform
                    LormeTo.EventDispatcherExtension.PostEvent(EventID.RemoveItemAfterUse, heldItem.Index);

                    return;
                }
                // Update Current Item - 1
                LormeTo.EventDispatcherExtension.PostEvent(EventID.UpdateInventory, Inventory);

            }
        }
        else
        {
            // Check the current index of the specified item
            // if match, we can use it because it will
            // return NULL if we dont match the index
            InventoryItem heldItem = Inventory.Find(t => t.Index == _item.Index);
            if (heldItem != null)
            {
                // Straight remove :D
                Inventory.Remove(heldItem);
                // Update UI EquipmentTransform
                LormeTo.EventDispatcherExtension.PostEvent(EventID.RemoveItemAfterUse, heldItem.Index);
            }

        }

    }

    /// <summary>
    /// This method will call the specific method
    /// for the use of specified item
    /// </summary>
    /// <param name="_item">Type of item we want to use</param>
    public void UseItem(UseItemInfo _item)
    {
        // Only takes the item out of the inventory; the actual effect is applied in UseItemSystem.
        RemoveItem(_item);
    }

    /// <summary>
    /// Notification when player die
    /// </summary>
    public void ClearInventory()
    {
        Inventory.Clear();

        // Update the emptied inventory
        LormeTo.EventDispatcherExtension.PostEvent(EventID.UpdateInventory, Inventory);
    }

    public void UpgradeInventory()
    {
    }

}
