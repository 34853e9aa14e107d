using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
    [Fact]
    public void TheShopOffersMoreItemsEachRoundWithinTheirRoundRequirement()
    {
        var shop = MainScene.Get<IShopManager>(Shop.Instance, "_ShopSystem");
        // Each pair is a round and the number of items the shop must offer in it, so round 1 gives
        // 2 and round 3 gives 4, and no offered item may require a later round.
        foreach (var (round, count) in new[] { (1, 2), (2, 3), (3, 4) })
        {
            HashSet<Item> offered = shop.GetItems(round);
            Assert.Equal(count, offered.Count);
            Assert.All(offered, item => Assert.True(item.RoundRequirement <= round));
        }
    }

    [Fact]
    public void AfterAWinTheShopShowsItsItemsAndAChosenSlotLightsUp()
    {
        WinRound();

        Assert.Equal("Chào mừng bạn đến với cửa hàng", Ui.txtItemInfo.text);
        // Exactly slots 0 and 1 are shown after the win, while slots 2 and 3 stay hidden.
        Assert.Equal(new[] { true, true, false, false }, Ui.ShopItems.Select(s => s.gameObject.activeSelf));
        Item offered = ShopItem(Ui.ShopItems[1].Type);
        Assert.Equal(offered.sprite, Ui.ShopItems[1].GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Equal(offered.CurrentPrice.ToString(), MainScene.Get<TMPro.TextMeshProUGUI>(Ui.ShopItems[1], "Price").text);

        // Choosing slot 0 and then slot 1 checks that the light effect follows the choice: only
        // the last chosen slot plays it, and the info text switches to that item's description.
        Do("slot 0", "slot 1");

        Assert.Equal(offered.Description, Ui.txtItemInfo.text);
        Assert.Equal(new[] { false, true }, Ui.ShopItems.Take(2).Select(s => MainScene.Get<ParticleSystem>(s, "LightEffect").isPlaying));
    }

    [Fact]
    public void BuyingTakesThePriceHidesTheSlotAndFillsTheInventory()
    {
        WinRound();
        // The gold text groups thousands with dots, so they are stripped before parsing, turning
        // "1.250" into 1250.
        int gold = int.Parse(Ui.txtGold.text.Replace(".", ""));
        Item offered = ShopItem(Ui.ShopItems[0].Type);

        // Buying with no slot chosen must leave the inventory empty.
        Do("buy");
        Assert.True(Scene.Inventory[0].IsEmpty);

        Do("slot 0", "buy");
        Assert.True(Playing(AudioName.ConfirmBuyItemSFX));
        // The wait gives the purchase time to finish before the slot and the gold are checked.
        Game.Wait(0.5f);

        Assert.False(Ui.ShopItems[0].gameObject.activeSelf);
        Assert.False(Scene.Inventory[0].IsEmpty);
        // The el-GR culture groups thousands with dots, so 1250 minus a price of 200 formats as
        // "1.050", the same form as both gold labels.
        string left = (gold - offered.CurrentPrice).ToString("0,0", System.Globalization.CultureInfo.CreateSpecificCulture("el-GR"));
        Assert.Equal(left, Ui.txtGold.text);
        Assert.Equal(left, Ui.txtShopGold.text);
    }

    [Fact]
    public void StackableItemsCountUpAndAFullInventoryTakesNoNewKind()
    {
        // After these five gifts every slot holds something, which the next assertion checks, with
        // the two Clocks stacked in slot 0.
        Give(ItemUseType.Clock);
        Give(ItemUseType.Clock);
        Give(ItemUseType.Redbull);
        Give(ItemUseType.Redbull);
        Give(ItemUseType.SteelClaw);
        Assert.Equal("2", MainScene.Get<TMPro.TextMeshProUGUI>(Scene.Inventory[0], "txtStackCount").text);
        Assert.True(Scene.Inventory.All(slot => !slot.IsEmpty));
        string gold = Ui.txtGold.text;

        // A new kind is refused with the full-inventory message and no gold change, yet a further
        // Clock still stacks, raising slot 0 to 3.
        Give(ItemUseType.LuckyMedicine);
        Assert.Equal("Túi đồ của bạn đã đầy", Ui.txtItemInfo.text);
        Assert.Equal(gold, Ui.txtGold.text);

        Give(ItemUseType.Clock);
        Assert.Equal("3", MainScene.Get<TMPro.TextMeshProUGUI>(Scene.Inventory[0], "txtStackCount").text);
    }

    [Fact]
    public void ALuckyBagTurnsIntoAnotherItem()
    {
        Give(ItemUseType.LuckyBag);
        // The sprite name shows what the bag became: any shop item except the bag itself.
        string icon = MainScene.Get<UnityEngine.UI.Image>(Scene.Inventory[0], "Icon").sprite.name;
        Assert.NotEqual("LuckyBagIcon", icon);
        Assert.Contains(icon, Scene.ShopItems.Select(i => i.sprite.name));
    }

    [Fact]
    public void NextRoundRaisesTheTargetAndSpawnsTheIncrease()
    {
        WinRound();
        Do("next");

        Assert.False(Ui.ShopPopup.activeSelf);
        Assert.True(Ui.imgWaiting.gameObject.activeSelf);
        Assert.InRange(FieldItems().Sum(Value), 975 - 30, 975);
        // The timer is read only once the game runs again, waiting with a limit of 4 and then one
        // more second.
        WaitUntil(() => Controller.GetGameRunningState, 4);
        Game.Wait(1);
        Assert.Equal("59", Ui.txtTime.text);
    }
}
