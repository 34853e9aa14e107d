/*
 * Fills the play area for a round with pooled items whose values add up to a target. On the
 * StartSpawn event it clears the pools, takes the round's gold value as the target and chooses one
 * of four roll tables by that number. Each table rolls 1 to 10 in a loop, adds the chosen item's
 * value to CurrentValue and places the item only if the total still fits, otherwise taking the
 * value back. Placement retries random viewport points until no collider on CheckLayer lies within
 * a size-based radius, then spawns from the pool and posts InceaseItem.
 */
using System;
using UnityEngine;
using Zenject;
using LormeTo;

public class Spawner : BaseSingleton<Spawner>
{
    /// <summary>
    /// Injected by Zenject. Every spawn and every clear goes through this pool.
    /// </summary>
    [Inject] private ObjectPooling _ObjectPooler;
    /// <summary>
    /// Adapts the event's object payload to StartSpawn. The cast throws if a payload of another
    /// type is posted.
    /// </summary>
    private Action<object> StartSpawnAction;
    // ----- params -----
    [SerializeField] private Vector2 VerticalLimitRange;
    /// <summary>
    /// Both ranges are read as viewport fractions (0 to 1 spans the screen): x is the minimum and y
    /// the maximum for the random placement coordinate.
    /// </summary>
    [SerializeField] private Vector2 HorizontalLimitRange;
    [SerializeField] private RoundSet SettingData;
    /// <summary>
    /// Only colliders on these layers make a candidate point count as taken.
    /// </summary>
    [SerializeField] private LayerMask CheckLayer;
    /// <summary>
    /// Overwritten at the start of every StartSpawn, so 2500 holds only until the first event.
    /// </summary>
    private int SpawnValueLimit = 2500;
    /// <summary>
    /// Running total of the values placed this round. The roll loops stop once it is no longer
    /// below SpawnValueLimit.
    /// </summary>
    private float CurrentValue;
    /// <summary>
    /// Per-round counts checked against GameController's caps in UpperSpawn. ClearAll resets them.
    /// </summary>
    private int BigGoldAmount;
    private int BigRockAmount;
    private int MediumRockAmount;
    private int BigBoneAmount;

    private void Start()
    {
        StartSpawnAction = param =>
        {
            StartSpawn((SpawnRoundInfo)param);
        };
        // Each posted StartSpawn event triggers a full clear and respawn.
        this.RegisterListener(EventID.StartSpawn, StartSpawnAction);
    }

    private void StartSpawn(SpawnRoundInfo info)
    {
        // Clearing first keeps items and cap counts from one round out of the next.
        ClearAll();

        SpawnValueLimit = info.GoldValue;
        CurrentValue = 0;

        // With auto sync on, each spawned item's transform reaches the 2D physics world before the
        // next OverlapCircleAll, so later placements see earlier ones.
        Physics2D.autoSyncTransforms = true;

        // The order of tests matters. 2875 is tested first and has its own table. Then a target
        // below 1000 goes to LowerSpawn, above 10000 to ExtraSpawn, and 1000 to 10000 to
        // UpperSpawn. Example: 10000 goes to UpperSpawn, 10001 to ExtraSpawn. A target of 0 or
        // less reaches LowerSpawn, whose loop never runs.
        if (SpawnValueLimit == 2875)
        {
            StartGameSpawn();
            return;
        }
        else if (SpawnValueLimit < 1000)
        {
            LowerSpawn();
        }
        else if (SpawnValueLimit > 10000)
        {
            ExtraSpawn();
        }
        else if (SpawnValueLimit >= 1000)
        {
            UpperSpawn();
        }
        Physics2D.autoSyncTransforms = false;
    }

    /// <summary>
    /// Table for the 2875 target, with no caps. Four of ten rolls pick big gold worth 500 and three
    /// pick medium gold worth 250. One roll each picks small gold 100, medium rock 30 and small
    /// rock 20.
    /// </summary>
    private void StartGameSpawn()
    {
        while (CurrentValue < SpawnValueLimit)
        {
            // The integer overload excludes its upper bound, so rolls run 1 to 10 with one case
            // each.
            var randomValue = UnityEngine.Random.Range(1, 11);
            switch (randomValue)
            {
                case 1: // ทอง500
                    // This add-then-check step repeats through all tables: a value that would pass
                    // the target is taken back and the roll spawns nothing. Example: with the
                    // total at 2500, adding 500 gives 3000, which is over 2875, so the total
                    // returns to 2500.
                    CurrentValue += 500;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 500;
                    else
                        SpawnBigItem(PoolTag.BigGold);
                    break;
                case 2: // ทอง500
                    CurrentValue += 500;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 500;
                    else
                        SpawnBigItem(PoolTag.BigGold);
                    break;
                case 3: // ทอง500
                    CurrentValue += 500;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 500;
                    else
                        SpawnBigItem(PoolTag.BigGold);
                    break;
                case 4: // ทอง500
                    CurrentValue += 500;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 500;
                    else
                        SpawnBigItem(PoolTag.BigGold);
                    break;
                case 5: // หิน20
                    // Unlike the other cases, the 20 is not taken back when the guard fails.
                    // Example: with a target of 2875 and a total of 2860, adding 20 gives 2880;
                    // the guard 2875 - 2880 >= 20 is false, so the total stays at 2880 and the
                    // loop ends above the target. A rock that still fits is placed all the same.
                    CurrentValue += 20;
                    if (SpawnValueLimit - CurrentValue >= 20)
                    {
                        if (CurrentValue > SpawnValueLimit)
                            CurrentValue -= 20;
                        else
                            SpawnSmallItem(PoolTag.SmallRock);
                    }
                    else if (CurrentValue <= SpawnValueLimit)
                        SpawnSmallItem(PoolTag.SmallRock);
                    break;
                case 6: // ทอง250
                    CurrentValue += 250;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 250;
                    else
                        SpawnMediumItem(PoolTag.MediumGold);
                    break;
                case 7: // หิน30
                    CurrentValue += 30;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 30;
                    else
                        SpawnMediumItem(PoolTag.MediumRock);
                    break;
                case 8: // ทอง100
                    CurrentValue += 100;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 100;
                    else
                        SpawnSmallItem(PoolTag.SmallGold);
                    break;
                case 9: // ทอง250
                    CurrentValue += 250;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 250;
                    else
                        SpawnMediumItem(PoolTag.MediumGold);
                    break;
                case 10: // ทอง250
                    CurrentValue += 250;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 250;
                    else
                        SpawnMediumItem(PoolTag.MediumGold);
                    break;
            }
        }
    }

    /// <summary>
    /// Big items need 1.5 world units of clear space. A candidate point is drawn inside the
    /// viewport ranges, converted to world space with z forced to 0, and tested. The loop repeats
    /// until a free point is found, then the pooled object is placed there.
    /// </summary>
    private void SpawnBigItem(PoolTag Tag)
    {
        Vector3 Location = Vector3.zero;
        bool canSpawn = false;
        while (!canSpawn)
        {
            float x = UnityEngine.Random.Range(HorizontalLimitRange.x, HorizontalLimitRange.y);
            float y = UnityEngine.Random.Range(VerticalLimitRange.x, VerticalLimitRange.y);

            Vector3 position = new Vector3(x, y, 0);
            Location = Camera.main.ViewportToWorldPoint(position);
            Location.z = 0;

            canSpawn = CheckOverlap(Location, 1.5f);
        }
        _ObjectPooler.SpawnObject(Tag, Location, Quaternion.identity);
        // Posted once for each placed item, so listeners can keep a count.
        this.PostEvent(EventID.InceaseItem);
    }

    /// <summary>
    /// Medium items use a 0.9 radius. Small bones also come through here, so they get 0.9 rather
    /// than the small 0.35.
    /// </summary>
    private void SpawnMediumItem(PoolTag Tag)
    {
        Vector3 Location = Vector3.zero;
        // BB and BB_Diamond skip the overlap test and take the first random point, since they keep
        // moving after placement.
        if (Tag != PoolTag.BB_Diamond && Tag != PoolTag.BB)
        {
            bool canSpawn = false;
            while (!canSpawn)
            {
                float x = UnityEngine.Random.Range(HorizontalLimitRange.x, HorizontalLimitRange.y);
                float y = UnityEngine.Random.Range(VerticalLimitRange.x, VerticalLimitRange.y);

                Vector3 position = new Vector3(x, y, 0);
                Location = Camera.main.ViewportToWorldPoint(position);
                Location.z = 0;

                canSpawn = CheckOverlap(Location, 0.9f);
            }
            _ObjectPooler.SpawnObject(Tag, Location, Quaternion.identity);
        }
        else
        {
            float x = UnityEngine.Random.Range(HorizontalLimitRange.x, HorizontalLimitRange.y);
            float y = UnityEngine.Random.Range(VerticalLimitRange.x, VerticalLimitRange.y);

            Vector3 position = new Vector3(x, y, 0);
            Location = Camera.main.ViewportToWorldPoint(position);
            Location.z = 0;

            var spawned = _ObjectPooler.SpawnObject(Tag, Location, Quaternion.identity);
            switch (Tag)
            {
                case PoolTag.BB_Diamond:
                    {
                        BBDiamond creature = spawned.GetComponent<BBDiamond>();
                        // A fresh object has not run Start yet and will build its own path there.
                        // A reused one has already run Start, so its path must be rebuilt at the
                        // new position through ResetState.
                        if (creature.IsReady)
                            creature.ResetState();
                        break;
                    }

                case PoolTag.BB:
                    {
                        BBNormal creature = spawned.GetComponent<BBNormal>();
                        if (creature.IsReady)
                            creature.ResetState();
                        break;
                    }
            }
        }
        // Posted after both branches, so creatures count as placed items too.
        this.PostEvent(EventID.InceaseItem);
    }

    /// <summary>
    /// Small items need only 0.35 world units of clear space. Diamonds are placed through here as
    /// well.
    /// </summary>
    private void SpawnSmallItem(PoolTag Tag)
    {
        Vector3 Location = Vector3.zero;
        bool canSpawn = false;
        while (!canSpawn)
        {
            float x = UnityEngine.Random.Range(HorizontalLimitRange.x, HorizontalLimitRange.y);
            float y = UnityEngine.Random.Range(VerticalLimitRange.x, VerticalLimitRange.y);

            Vector3 position = new Vector3(x, y, 0);
            Location = Camera.main.ViewportToWorldPoint(position);
            Location.z = 0;

            canSpawn = CheckOverlap(Location, 0.35f);
        }

        _ObjectPooler.SpawnObject(Tag, Location, Quaternion.identity);
        this.PostEvent(EventID.InceaseItem);
    }

    /// <summary>
    /// Places TNT using the 0.9 radius and calls ResetRadius on it. Unlike the other placers, it
    /// posts no InceaseItem event.
    /// </summary>
    private void TNTItem(PoolTag Tag)
    {
        Vector3 Location = Vector3.zero;
        bool canSpawn = false;
        while (!canSpawn)
        {
            float x = UnityEngine.Random.Range(HorizontalLimitRange.x, HorizontalLimitRange.y);
            float y = UnityEngine.Random.Range(VerticalLimitRange.x, VerticalLimitRange.y);

            Vector3 position = new Vector3(x, y, 0);
            Location = Camera.main.ViewportToWorldPoint(position);
            Location.z = 0;

            canSpawn = CheckOverlap(Location, 0.9f);
        }
        var _tnt = _ObjectPooler.SpawnObject(Tag, Location, Quaternion.identity).GetComponent<TNT>();
        _tnt.ResetRadius();
    }

    /// <summary>
    /// Table for targets below 1000. Medium gold 250 takes three rolls and small gold 100 takes
    /// three. Big gold 500, medium rock 30, small rock 20 and small bone 10 take one roll each. The
    /// smallest step, the bone's 10, is what lets a total close in on an odd target.
    /// </summary>
    private void LowerSpawn()
    {
        while (CurrentValue < SpawnValueLimit)
        {
            var randomValue = UnityEngine.Random.Range(1, 11);
            switch (randomValue)
            {
                case 1: // ทอง250
                    CurrentValue += 250;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 250;
                    else
                        SpawnMediumItem(PoolTag.MediumGold);
                    break;
                case 2: // ทอง250
                    CurrentValue += 250;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 250;
                    else
                        SpawnMediumItem(PoolTag.MediumGold);
                    break;
                case 3: // หิน30
                    CurrentValue += 30;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 30;
                    else
                        SpawnMediumItem(PoolTag.MediumRock);
                    break;
                case 4: // หิน20
                    CurrentValue += 20;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 20;
                    else
                        SpawnSmallItem(PoolTag.SmallRock);
                    break;
                // The bone is placed through SpawnMediumItem, so it needs 0.9 of clear space.
                case 5: // กระดูก10
                    CurrentValue += 10;
                    // The 10 is kept when the guard fails. Example: with a target of 995 and a
                    // total of 990, adding 10 makes 1000 and the loop ends 5 above the target.
                    // A bone that still fits is placed all the same.
                    if (SpawnValueLimit - CurrentValue >= 10)
                    {
                        if (CurrentValue > SpawnValueLimit)
                            CurrentValue -= 10;
                        else
                            SpawnMediumItem(PoolTag.SmallBone);
                    }
                    else if (CurrentValue <= SpawnValueLimit)
                        SpawnMediumItem(PoolTag.SmallBone);
                    break;
                case 6: // ทอง500
                    CurrentValue += 500;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 500;
                    else
                        SpawnBigItem(PoolTag.BigGold);
                    break;
                case 7: // ทอง250
                    CurrentValue += 250;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 250;
                    else
                        SpawnMediumItem(PoolTag.MediumGold);
                    break;
                case 8: // ทอง100
                    CurrentValue += 100;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 100;
                    else
                        SpawnSmallItem(PoolTag.SmallGold);
                    break;
                case 9: // ทอง100
                    CurrentValue += 100;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 100;
                    else
                        SpawnSmallItem(PoolTag.SmallGold);
                    break;
                case 10: // ทอง100
                    CurrentValue += 100;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 100;
                    else
                        SpawnSmallItem(PoolTag.SmallGold);
                    break;
            }
        }

    }

    /// <summary>
    /// Spawn table for targets from 1000 to 10000. Big gold, big rock, medium rock and big bone
    /// stop being chosen once their per-round caps from GameController are reached; the rolls that
    /// would pick them are simply wasted.
    /// </summary>
    private void UpperSpawn()
    {
        while (CurrentValue < SpawnValueLimit)
        {
            // Per roll, the table is medium gold 250, small gold 100, capped big gold 500, diamond
            // 600, capped medium rock 30, BB 2, capped big rock 50, capped big bone 20, small bone
            // 10 and BB_Diamond 602.
            var randomValue = UnityEngine.Random.Range(1, 11);
            switch (randomValue)
            {
                case 1: // ทอง250
                    CurrentValue += 250;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 250;
                    else
                        SpawnMediumItem(PoolTag.MediumGold);
                    break;
                case 2: // ทอง100
                    CurrentValue += 100;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 100;
                    else
                        SpawnSmallItem(PoolTag.SmallGold);
                    break;

                case 3: // ทอง500
                    CurrentValue += 500;
                    // Cap and fit are checked together, and failing either takes the 500 back.
                    // Example: with a cap of 2 and two big golds already placed, every later roll
                    // of 3 adds nothing.
                    if (BigGoldAmount < GameController.Instance.GetBigGoldMaxRange && CurrentValue <= SpawnValueLimit)
                    {
                        SpawnBigItem(PoolTag.BigGold);
                        BigGoldAmount += 1;
                    }
                    else
                        CurrentValue -= 500;
                    break;

                // The 600-point diamond goes through SpawnSmallItem and needs only 0.35 of clear
                // space.
                case 4: // diamond600
                    CurrentValue += 600;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 600;
                    else
                        SpawnSmallItem(PoolTag.Diamond);
                    break;

                case 5: //MediumRock30
                    CurrentValue += 30;
                    if (MediumRockAmount < GameController.Instance.GetMediumRockMaxRange
                    && CurrentValue <= SpawnValueLimit)
                    {
                        SpawnMediumItem(PoolTag.MediumRock);
                        MediumRockAmount += 1;
                    }
                    else
                        CurrentValue -= 30;
                    break;

                // Before round 5 this roll does nothing and leaves the total unchanged.
                case 6:
                    //BB
                    if (GameController.Instance.GetRound >= 5)
                    {
                        // When only 1 is left, the total is set straight to the target and a BB is
                        // placed, which ends the loop. Example: target 5000, total 4999, giving
                        // 5000 with one extra BB.
                        if (SpawnValueLimit - CurrentValue < 2)
                        {
                            CurrentValue = SpawnValueLimit;
                            SpawnMediumItem(PoolTag.BB);
                        }
                        else
                        {
                            CurrentValue += 2;
                            if (CurrentValue > SpawnValueLimit)
                                CurrentValue -= 2;
                            else
                                SpawnMediumItem(PoolTag.BB);
                        }

                    }
                    break;

                // Big rocks and big bones use SpawnBigItem, so they need 1.5 of clear space.
                case 7: // BigRock50
                    CurrentValue += 50;
                    if (BigRockAmount < GameController.Instance.GetBigRockMaxRange
                    && CurrentValue <= SpawnValueLimit)
                    {
                        SpawnBigItem(PoolTag.BigRock);
                        BigRockAmount += 1;
                    }
                    else
                        CurrentValue -= 50;
                    break;

                case 8: // BigBone20
                    CurrentValue += 20;
                    if (BigBoneAmount < GameController.Instance.GetBigBoneMaxRange
                    && CurrentValue <= SpawnValueLimit)
                    {
                        SpawnBigItem(PoolTag.BigBone);
                        BigBoneAmount += 1;
                    }
                    else
                        CurrentValue -= 20;
                    break;

                case 9:
                    // Before round 5, a gap under 10 is closed by one small bone: a target of 5000
                    // with a total of 4993 becomes 5000. From round 5 the bone is added only when
                    // it fits, and BB steps of 2 plus the snap above close the last gap.
                    if (GameController.Instance.GetRound < 5)
                    {
                        if (SpawnValueLimit - CurrentValue < 10)
                        {
                            CurrentValue = SpawnValueLimit;
                            SpawnMediumItem(PoolTag.SmallBone);
                        }
                        else
                        {
                            CurrentValue += 10;
                            if (CurrentValue > SpawnValueLimit)
                                CurrentValue -= 10;
                            else
                                SpawnMediumItem(PoolTag.SmallBone);
                        }
                    }
                    else
                    {
                        CurrentValue += 10;
                        if (CurrentValue > SpawnValueLimit)
                            CurrentValue -= 10;
                        else
                            SpawnMediumItem(PoolTag.SmallBone);
                    }
                    break;

                case 10:
                    //BB+
                    if (GameController.Instance.GetRound >= 5)
                    {
                        // BB_Diamond counts as 602 and is only rolled from round 5.
                        CurrentValue += 602;
                        if (CurrentValue > SpawnValueLimit)
                            CurrentValue -= 602;
                        else
                            SpawnMediumItem(PoolTag.BB_Diamond);
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// Table for targets above 10000, with no caps. The rolls pick medium gold 250, small gold 100,
    /// diamond 600 (on two rolls), medium rock 30, big bone 20 and small bone 10. From round 5 they
    /// also pick BB worth 2 and BB_Diamond worth 602 (on two rolls). Before round 5, three of the
    /// ten rolls add nothing.
    /// </summary>
    private void ExtraSpawn()
    {
        while (CurrentValue < SpawnValueLimit)
        {
            var randomValue = UnityEngine.Random.Range(1, 11);
            switch (randomValue)
            {
                case 1: // ทอง250
                    CurrentValue += 250;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 250;
                    else
                        SpawnMediumItem(PoolTag.MediumGold);
                    break;
                case 2: // ทอง100
                    CurrentValue += 100;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 100;
                    else
                        SpawnSmallItem(PoolTag.SmallGold);
                    break;
                case 3: // diamond x2
                    CurrentValue += 600;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 600;
                    else
                        SpawnSmallItem(PoolTag.Diamond);
                    break;
                case 4: // diamond x2
                    CurrentValue += 600;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 600;
                    else
                        SpawnSmallItem(PoolTag.Diamond);
                    break;

                case 5: //MediumRock x1 = 30
                    CurrentValue += 30;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 30;
                    else
                        SpawnMediumItem(PoolTag.MediumRock);
                    break;

                case 6:
                    //BB x1 = 2
                    if (GameController.Instance.GetRound >= 5)
                    {
                        // The 2 is kept when less than 2 would remain, so the total can stop up to
                        // 1 past the target; the creature is placed only if it fits.
                        CurrentValue += 2;
                        if (SpawnValueLimit - CurrentValue >= 2)
                        {
                            if (CurrentValue > SpawnValueLimit)
                                CurrentValue -= 2;
                            else
                                SpawnMediumItem(PoolTag.BB);
                        }
                        else if (CurrentValue <= SpawnValueLimit)
                            SpawnMediumItem(PoolTag.BB);
                    }
                    break;

                case 7: // BigBone x1
                    CurrentValue += 20;
                    if (CurrentValue > SpawnValueLimit)
                        CurrentValue -= 20;
                    else
                        SpawnBigItem(PoolTag.BigBone);
                    break;

                // Same keep-when-short rule as the bone roll in LowerSpawn. Example: target 12000
                // and total 11995 give 12005, nothing is placed, and the loop ends.
                case 8: // Bone x1
                    CurrentValue += 10;
                    if (SpawnValueLimit - CurrentValue >= 10)
                    {
                        if (CurrentValue > SpawnValueLimit)
                            CurrentValue -= 10;
                        else
                            SpawnMediumItem(PoolTag.SmallBone);
                    }
                    else if (CurrentValue <= SpawnValueLimit)
                        SpawnMediumItem(PoolTag.SmallBone);
                    break;

                // Cases 9 and 10 are identical, which gives BB_Diamond two of the ten rolls from
                // round 5.
                case 9:
                    //BB+ x2 = 1204
                    if (GameController.Instance.GetRound >= 5)
                    {
                        CurrentValue += 602;
                        if (CurrentValue > SpawnValueLimit)
                            CurrentValue -= 602;
                        else
                            SpawnMediumItem(PoolTag.BB_Diamond);
                    }
                    break;
                case 10:
                    //BB+ x2 = 1204
                    if (GameController.Instance.GetRound >= 5)
                    {
                        CurrentValue += 602;
                        if (CurrentValue > SpawnValueLimit)
                            CurrentValue -= 602;
                        else
                            SpawnMediumItem(PoolTag.BB_Diamond);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Calls ClearObject for each of the eleven tags the roll tables can spawn. The caps counters
    /// are zeroed here so UpperSpawn counts afresh.
    /// </summary>
    private void ClearAll()
    {
        _ObjectPooler.ClearObject(PoolTag.BigGold);
        _ObjectPooler.ClearObject(PoolTag.MediumGold);
        _ObjectPooler.ClearObject(PoolTag.SmallGold);
        _ObjectPooler.ClearObject(PoolTag.Diamond);
        _ObjectPooler.ClearObject(PoolTag.BigRock);
        _ObjectPooler.ClearObject(PoolTag.MediumRock);
        _ObjectPooler.ClearObject(PoolTag.SmallRock);
        _ObjectPooler.ClearObject(PoolTag.BigBone);
        _ObjectPooler.ClearObject(PoolTag.SmallBone);
        _ObjectPooler.ClearObject(PoolTag.BB);
        _ObjectPooler.ClearObject(PoolTag.BB_Diamond);

        BigGoldAmount = 0;
        BigRockAmount = 0;
        MediumRockAmount = 0;
        BigBoneAmount = 0;
    }

    /// <summary>
    /// Returns true when the spot is free, meaning no collider on CheckLayer lies within the
    /// radius. The placers repeat their loops until this is true.
    /// </summary>
    private bool CheckOverlap(Vector3 Position, float radius)
    {
        if (Physics2D.OverlapCircleAll(Position, radius, CheckLayer).Length == 0)
            return true;
        return false;
    }
}
