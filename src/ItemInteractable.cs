/*
 * Helper for a pulled item. ResetItem puts the transform back under its stored parent, unrotated
 * and hidden, and PullSuccess posts TakeGoldSuccess with the item's value.
 */
using LormeTo;
using UnityEngine;

public class ItemInteractable
{
    Transform OriginParent;
    public void SetOriginParent(Transform parent)
    {
        OriginParent = parent;
    }
    public void ResetItem(Transform Item)
    {
        Item.SetParent(OriginParent);
        Item.localRotation = Quaternion.identity;
        Item.gameObject.SetActive(false);
    }
    public void PullSuccess(int Value)
    {
        EventDispatcherExtension.PostEvent(EventID.TakeGoldSuccess, new SuccessInfo(Value));
    }
}
