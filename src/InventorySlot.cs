/*
 * Displays one inventory item, with a stack count shown only for stackable items. A pointer press
 * asks to use the item by posting UseItem with the item and this slot's Index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using LormeTo;

public class InventorySlot : MonoBehaviour, IPointerDownHandler
{
    #region Properties
    Item item;
    bool isEmpty;

    [SerializeField]
    TextMeshProUGUI txtStackCount;
    [SerializeField]
    Image Icon;
    [SerializeField]
    int Index;
    public int GetSlotIndex => Index;
    /// <summary>
    /// Refreshes the isEmpty field on every read. A slot is empty exactly when it holds no item.
    /// </summary>
    public bool IsEmpty => isEmpty = (item == null);

    #endregion
    void Start()
    {
        
    }
    public void AddItem(InventoryItem _item)
    {
        item = _item.RealItem;
        if (item.Stackable)
        {
            txtStackCount.SetText(_item.Amount.ToString());
        }
        else
        {
            txtStackCount.SetText(string.Empty);
        }
        Icon.sprite = item.sprite;
        Icon.gameObject.SetActive(true);
    }
    public void ClearSlot()
    {
        item = null;
        Icon.sprite = null;
        Icon.gameObject.SetActive(false);
        txtStackCount.SetText(string.Empty);
    }
    public void UseItem()
    {
        // Nothing is posted for an empty slot or while the round timer is stopped.
        if (item != null && GameController.Instance.GetGameRunningState)
        {
            this.PostEvent(EventID.UseItem, new UseItemInfo(item, Index));
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        UseItem();
    }
}
