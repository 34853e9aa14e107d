/*
 * Keeps the slots in step with the inventory list from UpdateInventory events. It writes the
 * showing slot's Index back into each InventoryItem so later updates redraw that same slot. It
 * also clears a slot on RemoveItemAfterUse and passes hotkey indices to the matching slot.
 */
using LormeTo;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

public class InventoryUI : MonoBehaviour
{
    [Inject]
    IInputManager _InputManager;
    System.Action<object> UpdateInventoryAction;
    System.Action<object> RemoveItemAction;
    InventorySlot[] Slots;
    List<InventoryItem> CurrentItemInUI;
    bool isEmpty;
    void Start()
    {
        // The true argument includes inactive children, so hidden slots still count.
        Slots = GetComponentsInChildren<InventorySlot>(true);
        UpdateInventoryAction = (param) =>
        {
            UpdateInventory((List<InventoryItem>)param);
        };
        RemoveItemAction = (param) =>
        {
            RemoveItemUI((int)param);
        };

        this.RegisterListener(EventID.UpdateInventory, UpdateInventoryAction);
        this.RegisterListener(EventID.RemoveItemAfterUse, RemoveItemAction);
        isEmpty = true;
        _InputManager.RegisterPlayerUseItem(UseItemWithHotkey);
    }
    /// <summary>
    /// Slots are matched by their serialized Index, not by array position.
    /// </summary>
    void UseItemWithHotkey(int _index)
    {
        var slot = Slots.Where(i => i.GetSlotIndex == _index).First();
        if (slot != null)
        {
            slot.UseItem();
        }
    }
    void RemoveItemUI(int Index)
    {
        var slot = Slots.Where(i => i.GetSlotIndex == Index).First();
        if (slot != null)
        {
            slot.ClearSlot();
        }
    }
    void UpdateInventory(List<InventoryItem> Info)
    {
        // On the first fill, item i goes to array slot i, so the list is assumed to be no longer
        // than the slot array.
        if (isEmpty)
        {
            for (int i = 0; i < Info.Count; i++)
            {
                if (Slots[i].IsEmpty)
                {
                    Slots[i].AddItem(Info[i]);
                    Info[i].Index = Slots[i].GetSlotIndex;
                }
            }
            isEmpty = false;
        }
        else
        {
            for (int i = 0; i < Info.Count; i++)
            {
                if (Info[i].Index != -1)
                {
                    var slot = Slots.Where(id => id.GetSlotIndex == Info[i].Index).First();
                    if (slot != null)
                    {
                        slot.ClearSlot();
                        slot.AddItem(Info[i]);
                    }
                }
                else if (Info[i].Index == -1)
                {
                    // An item with no slot yet (Index -1) takes the first empty slot, and the
                    // chosen index is stored on that item.
                    var slot = Slots.Where(e => e.IsEmpty).First();
                    slot.AddItem(Info[i]);
                    Info[i].Index = slot.GetSlotIndex;
                }
            }
        }

        // An empty list clears every slot.
        if (Info.Count < 1)
        {
            for (int i = 0; i < Slots.Length; i++)
            {
                Slots[i].ClearSlot();
            }
        }
    }
}
