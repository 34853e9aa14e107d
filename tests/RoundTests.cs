/*
 * Plays round 1 through: the countdown and spawn on start, when clicks and touches cast, a catch
 * and a miss, pull speed by mass, losing on time, winning by catching every item, and when the
 * best score is written. Targets are found and aimed at with SceneTest's geometry helpers, and
 * some catches are posted straight to the dispatcher.
 */
using System.Collections.Generic;
using System.Linq;
using LormeTo;
using UnityEngine;
using Xunit;

public class RoundTests : SceneTest
{
    [Fact]
    public void StartCountsDownThenRunsTheRoundOnItsSpawnedItems()
    {
        Assert.Equal("Màn:  01", Ui.txtLevel.text);
        Assert.Equal("2.500", Ui.txtTargetGold.text);
        Assert.True(Playing(AudioName.MainTheme));
        // Moved off its spot so the check below shows the start placing it at (0, 5.8).
        Scene.Player.transform.position = Vector3.zero;

        Ui.OnClickStart();
        var shown = new List<string> { Ui.imgWaiting.sprite.name };
        // Records the countdown sprite each frame until the image hides; Distinct collapses the
        // repeats.
        while (Ui.imgWaiting.gameObject.activeSelf)
        {
            Game.Wait(MainScene.FrameSeconds);
            shown.Add(Ui.imgWaiting.gameObject.activeSelf ? Ui.imgWaiting.sprite.name : "hidden");
        }
        // 2.5 s into the round the timer shows 57 and the slider lies between 57 and 58, so the
        // countdown used none of the 60 s.
        Game.Wait(2.5f);

        Assert.Equal(new[] { "3", "2", "1", "hidden" }, shown.Distinct());
        Assert.False(Ui.StartPopup.activeSelf);
        Assert.Equal(new Vector3(0, 5.8f, 0), Scene.Player.transform.position);
        int worth = FieldItems().Sum(Value);
        // Round 1's items are worth between 2815 and 2875.
        Assert.InRange(worth, 2875 - 60, 2875);
        Assert.Equal("57", Ui.txtTime.text);
        Assert.InRange(Ui.sldTimer.value, 57, 58);
    }

    [Fact]
    public void ClickOrTouchCastsOnlyDuringTheRoundAndOnlyFromRest()
    {
        // Before the round neither input casts.
        Do("click", "touch");
        Game.Wait(0.5f);
        Assert.True(ClawAtRest);

        StartRound();
        Do("click");
        Assert.True(Playing(AudioName.HookSFX));
        Vector3 first = Scene.Claw.transform.localPosition;
        // The claw's step around this click equals its step over the next frame, so the second
        // click neither restarted nor stopped the cast.
        Do("click");
        Vector3 second = Scene.Claw.transform.localPosition;
        Game.Wait(MainScene.FrameSeconds);
        Assert.Equal(Vector2.Distance(first, second), Vector2.Distance(second, Scene.Claw.transform.localPosition), 3);
        WaitUntil(() => ClawAtRest);
        Game.Wait(0.1f);

        // Once the claw is back at rest, a touch casts as a click does.
        Do("touch");
        Game.Wait(MainScene.FrameSeconds);
        Assert.False(ClawAtRest);
    }

    [Fact]
    public void ACaughtItemIsCarriedUpAndItsValueAdded()
    {
        StartRound();
        UndergroundItem target = Reachable();
        int value = Value(target);

        CastAt(target.transform.position);
        WaitUntil(() => target.transform.parent == Scene.Claw.transform, 5);
        WaitUntil(() => !target.gameObject.activeSelf);

        Assert.Equal("+" + value, Ui.txtScoreGot.text);
        Game.Wait(0.6f);
        Assert.Equal("", Ui.txtScoreGot.text);
        Assert.Equal(value.ToString("0,0", System.Globalization.CultureInfo.CreateSpecificCulture("el-GR")), Ui.txtGold.text);
        Assert.DoesNotContain(target, FieldItems());
    }

    [Fact]
    public void AMissComesBackEmptyAtFullSpeed()
    {
        StartRound();
        int items = FieldItems().Count;

        Vector3 end = EmptyLine();
        CastAt(end);
        // Out and back at 20 units per second: a claw 10 units from the end returns after 1 s,
        // allowed 0.2 s either way.
        float cast = Time.time, seconds = 2 * Vector2.Distance(Scene.Claw.transform.position, end) / 20;
        WaitUntil(() => ClawAtRest, 5);

        Assert.InRange(Time.time - cast, seconds - 0.2f, seconds + 0.2f);
        Assert.Equal("0", Ui.txtGold.text);
        Assert.Equal(items, FieldItems().Count);
    }

    /// <summary>
    /// Heavy, medium and light loads pull at 1.5, 3.75 and 6 units per second, each with its catch
    /// sound; over 0.5 s a heavy load moves 0.75.
    /// </summary>
    [Theory]
    [InlineData(MassType.Heavy, 1.5f, AudioName.BigCatchSFX)]
    [InlineData(MassType.Medium, 3.75f, AudioName.MediumCatchSFX)]
    [InlineData(MassType.Light, 6f, AudioName.SmallCatchSFX)]
    public void AHookedItemIsPulledAtTheSpeedOfItsMass(MassType mass, float speed, AudioName sound)
    {
        StartRound();
        UndergroundItem item = FieldItems().First();
        CastAt(EmptyLine());
        Game.Wait(0.2f);

        // The hit is posted straight to the dispatcher while the claw travels an empty line, so
        // where the item lies does not matter.
        EventDispatcherExtension.PostEvent(EventID.HitItem, new HitInfo(item.transform, mass, 1, item.Interactable));
        Assert.True(Playing(sound));
        Vector3 from = Scene.Claw.transform.localPosition;
        Game.Wait(0.5f);

        Assert.Equal(speed * 0.5f, Vector2.Distance(from, Scene.Claw.transform.localPosition), 1);
    }

    [Fact]
    public void TimeOutBelowTheTargetLosesAndEmptiesTheInventory()
    {
        Give(ItemUseType.Clock);
        StartRound();
        Game.Wait(61);

        Assert.True(Ui.LosePopup.activeSelf);
        Assert.True(Playing(AudioName.LoseTheme));
        Assert.True(Scene.Inventory.All(slot => slot.IsEmpty));
        Assert.True(PlayerPrefs.HasKey("BestScore"));
        // After the loss a click does not cast.
        Do("click");
        Assert.True(ClawAtRest);
    }

    [Fact]
    public void CatchingTheLastItemEndsTheRoundAndAWinOpensTheShop()
    {
        StartRound();
        var items = FieldItems();
        foreach (UndergroundItem item in items.Skip(1))
            EventDispatcherExtension.PostEvent(EventID.TakeGoldSuccess, new SuccessInfo(Value(item)));
        // With one item still unreported the round keeps running.
        Assert.True(Controller.GetGameRunningState);

        EventDispatcherExtension.PostEvent(EventID.TakeGoldSuccess, new SuccessInfo(Value(items[0])));

        Assert.False(Controller.GetGameRunningState);
        Assert.True(Ui.WinPopup.activeSelf);
        Assert.True(Playing(AudioName.WinTheme));
        // The stored best equals the round's total, since every item was reported.
        Assert.Equal(items.Sum(Value), PlayerPrefs.GetInt("BestScore"));
        Game.Wait(3);
        Assert.False(Ui.WinPopup.activeSelf);
        Assert.True(Ui.ShopPopup.activeSelf);
    }

    [Fact]
    public void TheBestScoreIsStoredOnlyWhenBeaten()
    {
        // A stored 3000 survives a round of 500; after lowering it to 100 and exiting, the next
        // round's 500 replaces it.
        PlayerPrefs.SetInt("BestScore", 3000);
        StartRound();
        EventDispatcherExtension.PostEvent(EventID.TakeGoldSuccess, new SuccessInfo(500));
        Game.Wait(61);
        Assert.Equal(3000, PlayerPrefs.GetInt("BestScore"));

        PlayerPrefs.SetInt("BestScore", 100);
        Do("exit");
        StartRound();
        EventDispatcherExtension.PostEvent(EventID.TakeGoldSuccess, new SuccessInfo(500));
        Game.Wait(61);
        Assert.Equal(500, PlayerPrefs.GetInt("BestScore"));
    }
}
