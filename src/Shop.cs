/*
 * At start, hands its item list to the shop system. On WinGame it shows the items chosen for the
 * current round, and on BuyItem it posts the bought item as AddNewItem.
 */
using LormeTo;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class Shop : BaseSingleton<Shop>
{
    [Inject]
    IShopManager _ShopSystem;
    System.Action<object> WinGameAction;
    System.Action<object> BuyAction;
    [SerializeField]
    List<Item> ItemsList;

    void Start()
    {
        WinGameAction = (param) =>
         {
             SetupItem();
         };
        BuyAction = (param) =>
         {
             BuyItem((BuyInfo)param);
         };
        this.RegisterListener(EventID.WinGame, WinGameAction);
        this.RegisterListener(EventID.BuyItem, BuyAction);

        _ShopSystem.Init(ItemsList);
    }

    void SetupItem()
    {
        UIGameManager.Instance.SetupShopUI(_ShopSystem.GetItems(GameController.Instance.GetRound));
    }

    void BuyItem(BuyInfo info)
    {
        var item = _ShopSystem.Buy(info.ItemType);
        if (item != null)
        {
            // A lucky bag is swapped for a random entry from ItemsList, drawing again until the
            // entry is not a bag, so the list needs at least one such item.
            if (item.Type == ItemUseType.LuckyBag)
            {
                do
                {
                    var randomIndex = UnityEngine.Random.Range(0, ItemsList.Count);
                    item = ItemsList[randomIndex];
                } while (item.Type == ItemUseType.LuckyBag);
            }
            this.PostEvent(EventID.AddNewItem, item);
        }
    }

}
