/*
 * Plays past round 1: targets and backgrounds over ten rounds, which item kinds each spawn budget
 * draws, how creatures from round 5 patrol, and how coop mode changes round length. Rounds are won
 * through SceneTest.WinRound followed by the shop's "next" command.
 */
using System.Linq;
using LormeTo;
using UnityEngine;
using Xunit;

public class LaterRoundTests : SceneTest
{
    /// <summary>
    /// Wins rounds 1 to round-1, pressing "next" after each, then waits up to 4 s for the requested
    /// round to run.
    /// </summary>
    void ReachRound(int round)
    {
        for (int r = 1; r < round; r++)
        {
            WinRound();
            Do("next");
        }
        WaitUntil(() => Controller.GetGameRunningState, 4);
    }

    [Fact]
    public void TheTargetGrowsEachRoundAndTheBackgroundChangesAtFiveAndTen()
    {
        int target = 2500;
        for (int round = 1; round <= 10; round++)
        {
            Assert.Equal("Màn:  " + round.ToString("00"), Ui.txtLevel.text);
            // Greek culture groups thousands with a dot, so 2500 shows as "2.500".
            Assert.Equal(target.ToString("0,0", System.Globalization.CultureInfo.CreateSpecificCulture("el-GR")), Ui.txtTargetGold.text);
            // Background1 for rounds 1 to 4, Background2 for 5 to 9, Background3 at 10.
            Assert.Equal(round < 5 ? "Background1" : round < 10 ? "Background2" : "Background3", Scene.Background.sprite.name);
            WinRound();
            Do("next");
            // Integer growth of 30%, rounded down: 2500, 3250, 4225, 5492.
            target += target * 30 / 100;
        }
    }

    /// <summary>
    /// 1000 and 5000 draw the same kinds while 900 and 12000 each draw a narrower set.
    /// </summary>
    [Theory]
    [InlineData(900, new[] { "MediumGold", "MediumRock", "SmallRock", "SmallBone", "BigGold", "SmallGold" })]
    [InlineData(1000, new[] { "MediumGold", "SmallGold", "BigGold", "Diamond", "MediumRock", "BigRock", "BigBone", "SmallBone" })]
    [InlineData(5000, new[] { "MediumGold", "SmallGold", "BigGold", "Diamond", "MediumRock", "BigRock", "BigBone", "SmallBone" })]
    [InlineData(12000, new[] { "MediumGold", "SmallGold", "Diamond", "MediumRock", "BigBone", "SmallBone" })]
    public void TheSpawnBudgetPicksItsTable(int budget, string[] kinds)
    {
        StartRound();
        EventDispatcherExtension.PostEvent(EventID.StartSpawn, new SpawnRoundInfo(budget));

        // Every field item is checked, so after the post the field holds only what this budget
        // spawned, worth at most the budget and within 20 of it.
        Assert.All(FieldItems(), item => Assert.Contains(item.name.Replace("(Clone)", ""), kinds));
        Assert.InRange(FieldItems().Sum(Value), budget - 20, budget);
    }

    [Fact]
    public void CreaturesPatrolTheirRowFacingTheirWayAndStopWhenHooked()
    {
        ReachRound(5);
        Game.Wait(MainScene.FrameSeconds);
        var creatures = FieldItems().Where(i => i is BBNormal || i is BBDiamond).ToList();
        Assert.NotEmpty(creatures);
        UndergroundItem bb = creatures[0];
        SpriteRenderer render = bb.GetComponent<SpriteRenderer>();
        Vector3 start = bb.transform.position;
        float minX = start.x, maxX = start.x;
        // About 15 s of frames, in which the creature must reach both row ends and come back near
        // its start x.
        for (int frame = 0; frame < 15 * 60 - 1; frame++)
        {
            float x = bb.transform.position.x;
            Game.Wait(MainScene.FrameSeconds);
            float moved = bb.transform.position.x - x;
            // Facing is checked only inside ±13.3, leaving out the turning points at the row ends.
            if (moved != 0 && bb.transform.position.x > -13.3f && bb.transform.position.x < 13.3f)
                Assert.Equal(moved < 0, render.flipX);
            Assert.Equal(start.y, bb.transform.position.y, 3);
            minX = System.Math.Min(minX, bb.transform.position.x);
            maxX = System.Math.Max(maxX, bb.transform.position.x);
        }
        Assert.Equal(-13.33f, minX, 1);
        Assert.Equal(13.33f, maxX, 1);
        Assert.Equal(start.x, bb.transform.position.x, 0);

        ((IHitItem)bb).Hitted();
        Vector3 held = bb.transform.position;
        Game.Wait(1);
        Assert.Equal(held.x, bb.transform.position.x);
    }

    [Fact]
    public void CoopRoundsLastEightySecondsAndLeaveThePlayerInPlace()
    {
        // In coop the start leaves the player at x = 3, unlike the solo start in RoundTests, which
        // puts it at (0, 5.8).
        EventDispatcherExtension.PostEvent(EventID.ChangeMode, GameMode.CoopPlayer);
        Scene.Player.transform.position = new Vector3(3, 5.8f, 0);
        StartRound();
        Game.Wait(0.9f);

        // 79 after 0.9 s means an 80-second round, against 60 in solo.
        Assert.Equal("79", Ui.txtTime.text);
        Assert.Equal(3, Scene.Player.transform.position.x);
        WinRound();
        Do("next");
        WaitUntil(() => Controller.GetGameRunningState, 4);
        Game.Wait(0.9f);
        Assert.Equal("79", Ui.txtTime.text);
    }
}
