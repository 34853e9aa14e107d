using System.Collections.Generic;
using UnityEngine;

public class ShopManager : IShopManager
{
    Dictionary<ItemUseType, Item> Items = new Dictionary<ItemUseType, Item>(); 

    /// <summary>
    /// Initialize Info from ScriptableObject first.
    /// </summary>
    /// <param name="_items">All Item</param>
    public void Init(List<Item> _items)
    {
        // Throws on a duplicate Type, so there can be only one Item per ItemUseType.
        foreach(Item i in _items)
        {
            Items.Add(i.Type, i);
        }
    }

    /// <summary>
    /// [DONT MODIFY THIS CODE]
    /// If we modify this code, we need to check the way it return key algorithm
    /// </summary>
    /// <param name="Type">Item Type</param>
    /// <returns>Item</returns>
    public Item Buy(ItemUseType Type)
    {
        if (Items.ContainsKey(Type))
        {
            return Items[Type];
        }
        else
        {
            return null;
        }                  
    }

    /// <summary>
    /// Get Random Item by Round
    /// </summary>
    /// <param name="Round">current round</param>
    /// <returns>List Item</returns>
    public HashSet<Item> GetItems(int Round)
    {
        // Offers 2 items in round 1 or below, 3 in round 2, and 4 from round 3 on; a HashSet keeps
        // each offered item unique.
        HashSet<Item> offeredItems = new HashSet<Item>();
        if (Round < 2)
        {
            do
            {
                // Picks type values 1 to 6, since the upper bound is exclusive; each must be
                // registered or the lookup throws.
                ItemUseType type = (ItemUseType)Random.Range(1, 7);
                if (Items[type].RoundRequirement <= Round)
                {
                    offeredItems.Add(Items[type]);
                }               
            } while (offeredItems.Count < 2);
        }
        else if (Round < 3)
        {
            do
            {
                ItemUseType type = (ItemUseType)Random.Range(1, 7);
                if (Items[type].RoundRequirement <= Round)
                {
                    offeredItems.Add(Items[type]);
                }
            } while (offeredItems.Count < 3);
        }
        else
        {
            do
            {
                ItemUseType type = (ItemUseType)Random.Range(1, 7);
                if (Items[type].RoundRequirement <= Round)
                {
                    offeredItems.Add(Items[type]);
                }
            } while (offeredItems.Count < 4);
        }

        return offeredItems;
    }
}
