using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LormeTo;
using UnityEngine;

/// <summary>
/// Loads the main scene as the start does, with a PlayerPrefs file of the test's own, and plays it
/// through the start's commands.
/// </summary>
public abstract class SceneTest
{
    protected readonly Game Game;
    protected MainScene Scene => Game.Scene;
    protected UIGameManager Ui => Game.Scene.Ui;
    protected GameController Controller => GameController.Instance;

    protected SceneTest(int seed = 1)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
        Game = new Game(seed);
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
            Game.Do(command);
    }

    protected static int Value(UndergroundItem item) => MainScene.Get<int>(item, "_Value");

    protected List<UndergroundItem> FieldItems() =>
        UnityEngine.Object.FindObjectsOfType<UndergroundItem>().Where(i => i.transform.parent != Scene.Claw.transform).ToList();

    protected bool ClawAtRest => (Vector2)Scene.Claw.transform.localPosition == new Vector2(1, -0.2f) && Scene.Claw.transform.childCount == 0;

    protected bool Playing(AudioName name) =>
        MainScene.Get<List<Sound>>(UnityEngine.Object.FindObjectOfType<AudioManager>(), "Sounds").First(s => s.Name == name).Source.isPlaying;

    protected Item ShopItem(ItemUseType type) => Scene.ShopItems.First(i => i.Type == type);

    /// <summary>Buys an item through a shop slot that offers it.</summary>
    protected void Give(ItemUseType type)
    {
        ItemSlot slot = Ui.ShopItems[0];
        slot.SetSlotvalue(ShopItem(type));
        Ui.OnClickItemSlot(slot.gameObject);
        Ui.OnClickBuy();
        Game.Wait(0.3f);
    }

    protected void WaitUntil(Func<bool> done, float seconds = 30)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
            EngineHost.Step(MainScene.FrameSeconds);
        if (!done())
            throw new TimeoutException("still waiting after " + seconds + " s");
    }

    /// <summary>Starts round 1 and runs its countdown.</summary>
    protected void StartRound()
    {
        Do("start");
        WaitUntil(() => Controller.GetGameRunningState);
    }

    /// <summary>Reports the round's items caught, through the game's own success event, until the round ends.</summary>
    protected void CatchAll()
    {
        foreach (UndergroundItem item in FieldItems())
        {
            if (Controller.GetGameRunningState)
                EventDispatcherExtension.PostEvent(EventID.TakeGoldSuccess, new SuccessInfo(Value(item)));
        }
    }

    /// <summary>Wins the running round (starting round 1 if none runs) and waits for the shop.</summary>
    protected void WinRound()
    {
        if (!Controller.GetGameRunningState && Ui.StartPopup.activeSelf)
            StartRound();
        WaitUntil(() => Controller.GetGameRunningState);
        CatchAll();
        WaitUntil(() => Ui.ShopPopup.activeSelf, 4);
    }

    static float Angle(Vector3 v) => (float)(Math.Atan2(v.y, v.x) * 180 / Math.PI);

    /// <summary>A field item that a cast can reach with nothing else near its line.</summary>
    protected UndergroundItem Reachable(Func<UndergroundItem, bool> which = null)
    {
        Vector3 pivot = Scene.Hook.position;
        var items = FieldItems();
        return items.Where(which ?? (i => true)).FirstOrDefault(target =>
        {
            float angle = Angle(target.transform.position - pivot);
            return angle < -40 && angle > -160 && items.All(o => o == target || Clear(o.transform.position, pivot, target.transform.position, 1.4f));
        });
    }

    /// <summary>A point on the bottom of the view that a cast reaches with no item near its line.</summary>
    protected Vector3 EmptyLine()
    {
        Vector3 pivot = Scene.Hook.position;
        for (float x = -12; x <= 12; x += 0.25f)
        {
            var end = new Vector3(x, -7.4f, 0);
            if (FieldItems().All(o => Clear(o.transform.position, pivot, end, 1f)))
                return end;
        }
        throw new InvalidOperationException("no empty line");
    }

    static bool Clear(Vector3 point, Vector3 from, Vector3 to, float margin)
    {
        Vector2 line = to - from, toPoint = point - from;
        float t = Math.Clamp((toPoint.x * line.x + toPoint.y * line.y) / (line.x * line.x + line.y * line.y), 0, 1);
        return Vector2.Distance(point, from + (Vector3)(line * t)) > margin;
    }

    /// <summary>Lets the claw swing until it points at the target, then clicks.</summary>
    protected void CastAt(Vector3 target)
    {
        WaitUntil(() =>
        {
            Vector3 claw = Scene.Claw.transform.position;
            return Math.Abs(Angle(claw - Scene.Hook.position) - Angle(target - claw)) < 0.5f;
        }, 10);
        Do("click");
        Game.Wait(MainScene.FrameSeconds);
    }
}
