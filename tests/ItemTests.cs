/*
 * Buys items through SceneTest.Give and checks each effect in a round: a clock's added seconds, an
 * energy drink's faster pull, a steel claw breaking the rock in its path, lucky medicine's doubled
 * catch and an explosion on a hooked item. Pull speeds come from claw movement over a fixed wait
 * after a hit posted straight to the dispatcher.
 */
using System.Linq;
using LormeTo;
using UnityEngine;
using Xunit;

public class ItemTests : SceneTest
{
    /// <summary>
    /// The controller's gold, read from its CurrentValue member by name.
    /// </summary>
    int Gold => MainScene.Get<int>(Controller, "CurrentValue");
    string Count(int slot) => MainScene.Get<TMPro.TextMeshProUGUI>(Scene.Inventory[slot], "txtStackCount").text;

    /// <summary>
    /// Gives the pull speed in units per second: waits for rest, casts along an empty line, posts a
    /// heavy hit on the first field item 0.2 s in, and multiplies the claw's movement over 0.25 s
    /// by four, so 0.375 units gives 1.5.
    /// </summary>
    float PullSpeedOfAHeavyLoad()
    {
        WaitUntil(() => ClawAtRest);
        Game.Wait(0.1f);
        CastAt(EmptyLine());
        Game.Wait(0.2f);
        UndergroundItem item = FieldItems().First();
        EventDispatcherExtension.PostEvent(EventID.HitItem, new HitInfo(item.transform, MassType.Heavy, 1, item.Interactable));
        Vector3 from = Scene.Claw.transform.localPosition;
        Game.Wait(0.25f);
        return Vector2.Distance(from, Scene.Claw.transform.localPosition) * 4;
    }

    [Fact]
    public void AClockAddsTenSecondsOnlyWhileTheTimerRuns()
    {
        Give(ItemUseType.Clock);
        Give(ItemUseType.Clock);
        // Both uses around "start" come before the round runs, and the count staying at 2 shows
        // neither spent a clock.
        Do("use 0", "start", "use 0");
        Assert.Equal("2", Count(0));

        WaitUntil(() => Controller.GetGameRunningState);
        Do("use 0");
        Game.Wait(MainScene.FrameSeconds);

        Assert.Equal("1", Count(0));
        // 60 s plus the clock's 10, less the frame just waited, shows as 69.
        Assert.Equal("69", Ui.txtTime.text);
        Assert.Equal("ClockIcon", Scene.UsedItem.sprite.name);
        Game.Wait(1);
        Assert.Null(Scene.UsedItem.sprite);
        Do("use 0");
        Assert.True(Scene.Inventory[0].IsEmpty);
    }

    [Fact]
    public void AnEnergyDrinkPullsAtTheBuffedSpeedForTenSeconds()
    {
        Give(ItemUseType.Redbull);
        StartRound();
        Assert.Equal(1.5f, PullSpeedOfAHeavyLoad(), 1);

        Do("use 0");
        // The claw is still pulling the earlier heavy load here, so the buff speeds up a pull
        // already under way.
        Vector3 from = Scene.Claw.transform.localPosition;
        Game.Wait(0.25f);
        Assert.Equal(8, Vector2.Distance(from, Scene.Claw.transform.localPosition) * 4, 1);
        Assert.Equal(8, PullSpeedOfAHeavyLoad(), 1);

        Game.Wait(10);
        Assert.Equal(1.5f, PullSpeedOfAHeavyLoad(), 1);
    }

    [Fact]
    public void ASteelClawBreaksRocksOnItsWayAndKeepsTheFirstOtherItem()
    {
        Give(ItemUseType.SteelClaw);
        StartRound();
        UndergroundItem target = Reachable(i => i.CompareTag("GoalItem"));
        UndergroundItem rock = FieldItems().First(i => i.CompareTag("Rock"));
        // Puts a rock halfway along the line from claw to target so the cast passes through it.
        rock.transform.position = (Scene.Claw.transform.position + target.transform.position) * 0.5f;
        int count = MainScene.Get<int>(Controller, "ItemQuantity");

        Do("use 0");
        Assert.Equal("SteelClaw", Scene.Claw.GetComponent<SpriteRenderer>().sprite.name);
        CastAt(target.transform.position);
        WaitUntil(() => target.transform.parent == Scene.Claw.transform, 5);

        // The rock is gone and the controller's ItemQuantity drops by one, while the target is
        // still hooked.
        Assert.False(rock.gameObject.activeSelf);
        Assert.Equal(count - 1, MainScene.Get<int>(Controller, "ItemQuantity"));
        WaitUntil(() => ClawAtRest);

        UndergroundItem next = Reachable(i => i.CompareTag("Rock"));
        CastAt(next.transform.position);
        // The wait ends whether the rock is hooked or destroyed; its staying active shows this
        // cast hooks the rock instead of breaking it.
        WaitUntil(() => next.transform.parent == Scene.Claw.transform || !next.gameObject.activeSelf, 5);
        Assert.True(next.gameObject.activeSelf);
    }

    [Fact]
    public void LuckyMedicineDoublesTheNextCatchOnce()
    {
        Give(ItemUseType.LuckyMedicine);
        StartRound();
        Do("use 0");
        UndergroundItem target = Reachable();
        int gold = Gold;

        CastAt(target.transform.position);
        WaitUntil(() => !target.gameObject.activeSelf);

        Assert.Equal("+" + Value(target) * 2, Ui.txtScoreGot.text);
        Assert.Equal(gold + Value(target) * 2, Gold);
        // A later success of 100 shows as +100, so the doubling covered one catch only.
        EventDispatcherExtension.PostEvent(EventID.TakeGoldSuccess, new SuccessInfo(100));
        Assert.Equal("+100", Ui.txtScoreGot.text);
    }

    [Fact]
    public void AnExplosionDestroysThePulledItemAndIsOnlyConsumedWithNothingHooked()
    {
        Give(ItemUseType.Explosion);
        Give(ItemUseType.Explosion);
        StartRound();
        // With nothing hooked the use takes one explosion from the stack but spawns no Explosion
        // object.
        Do("use 0");
        Assert.Equal("1", Count(0));
        Assert.Null(Object.FindObjectOfType<Explosion>());

        UndergroundItem target = Reachable();
        CastAt(target.transform.position);
        WaitUntil(() => target.transform.parent == Scene.Claw.transform, 5);
        int gold = Gold;
        // With the target hooked the last explosion is spent, an Explosion object appears, the
        // target is destroyed and no gold is added.
        Do("use 0");

        Assert.True(Scene.Inventory[0].IsEmpty);
        Assert.NotNull(Object.FindObjectOfType<Explosion>());
        WaitUntil(() => !target.gameObject.activeSelf, 2);
        Assert.True(Playing(AudioName.ExplosionSFX));
        WaitUntil(() => ClawAtRest);
        Assert.Equal(gold, Gold);
    }
}
