/*
 * Carries the item use type of a purchase as its single field.
 */
using UnityEngine;

public class BuyInfo
{
    public ItemUseType ItemType;
    
    public BuyInfo(ItemUseType _type)
    {
        ItemType = _type;
    }
}
