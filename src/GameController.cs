/*
 * Runs the round loop. It listens for game events, counts a ready delay and then the round timer
 * in Update, adds scores from pulled items, and decides win or loss when time runs out or no items
 * remain. StartGame and NextRound both arm the ready delay, and only once the round timer runs
 * does UpdateScore count anything. A loss resets the round counter and the shared spawn ranges,
 * and every round end stores the best score in PlayerPrefs.
 */
using LormeTo;
using UnityEngine;
using Zenject;

public class GameController : BaseSingleton<GameController>
{
    [Inject]
    AudioManager _AudioSystem;
    [SerializeField]
    RoundSet SettingMaxSpawn;
    [SerializeField]
    ParticleSystem UpdateCoinEffect;
    [SerializeField]
    SpriteRenderer Background;
    [SerializeField]
    Sprite sprbackgound1;
    [SerializeField]
    Sprite sprbackgound2;
    [SerializeField]
    Sprite sprbackgound3;
    #region Properties
    [SerializeField]
    float WaitTime = 3;
    /// <summary>
    /// Score needed to win the current round. It starts at 2500 and grows by 30% each round.
    /// </summary>
    int GoalValue = 2500;
    int Round = 1;
    GameMode Mode;
    float RoundTime;
    TimeInfo InfoToTimer = new TimeInfo();
    #region Setting Property
    int LastGoalValue;
    int SpawnValue;
    /// <summary>
    /// Spawn value at which the four max ranges next drop by one. It starts at 2500 and rises by
    /// 1500 after each drop.
    /// </summary>
    int ValueToChangeSetting;
    #endregion
    public int GetRound => Round;
    #endregion
    #region Logic Variable
    int CurrentValue;
    int BestValue;
    /// <summary>
    /// Items still in play this round. InceaseItem events raise it, and pulls and DecreaseItem
    /// lower it; UpdateScore ends the round when it reaches zero.
    /// </summary>
    int ItemQuantity;
    #endregion

    #region State
    bool isCountdown;
    bool isCountdownReady;
    /// <summary>
    /// Set by the IncreaseItemValue event and used up by the next scored pull, which counts double.
    /// </summary>
    bool isIncreaseItemValue;
    #endregion

    public bool GetGameRunningState => isCountdown;
    public int GetGoalValue => GoalValue;

    public int GetBigGoldMaxRange => SettingMaxSpawn.BigGoldMaxRange;
    public int GetBigRockMaxRange => SettingMaxSpawn.BigRockMaxRange;
    public int GetMediumRockMaxRange => SettingMaxSpawn.MediumRockMaxRange;
    public int GetBigBoneMaxRange => SettingMaxSpawn.BigBoneMaxRange;
    System.Action<object> StartGameAction;
    System.Action<object> ChangeModeAction;
    System.Action<object> SuccessAction;
    System.Action<object> IncreaseItemAction;
    System.Action<object> DecreaseItemAction;
    System.Action<object> NextRoundAction;
    System.Action<object> ResetGameAction;
    System.Action<object> BuySuccessAction;
    System.Action<object> AddTimeAction;
    System.Action<object> IncreaseValueAction;

    public override void OnAwake()
    {
        base.OnAwake();
    }
    void Start()
    {
        StartGameAction = (param) =>
         {
             StartGame();
         };
        ChangeModeAction = (param) =>
         {
             ChangeMode((GameMode)param);
         };
        SuccessAction = (param) =>
        {
            UpdateScore((SuccessInfo)param);
        };
        IncreaseItemAction = (param) =>
        {
            IncreaseItem();
        };
        DecreaseItemAction = (param) =>
        {
            DecreaseItem();
        };
        NextRoundAction = (param) =>
        {
            NextRound();
        };
        ResetGameAction = (param) =>
        {
            ResetGame();
        };
        BuySuccessAction = (param) =>
        {
            BuyItemSuccess((Item)param);
        };
        AddTimeAction = (param) =>
        {
            AddTime();
        };
        IncreaseValueAction = (param) =>
        {
            IncreaseItemValue();
        };
        this.RegisterListener(EventID.StartGame, StartGameAction);
        this.RegisterListener(EventID.ChangeMode, ChangeModeAction);
        this.RegisterListener(EventID.TakeGoldSuccess, SuccessAction);
        this.RegisterListener(EventID.InceaseItem, IncreaseItemAction);
        this.RegisterListener(EventID.DecreaseItem, DecreaseItemAction);
        this.RegisterListener(EventID.NextRound, NextRoundAction);
        this.RegisterListener(EventID.ResetGame, ResetGameAction);
        this.RegisterListener(EventID.BuyItemSuccess, BuySuccessAction);
        this.RegisterListener(EventID.AddTime, AddTimeAction);
        this.RegisterListener(EventID.IncreaseItemValue, IncreaseValueAction);
        Background.sprite = sprbackgound1;
        ValueToChangeSetting = 2500;
        // With no previous goal this gives 2500 + 2500*15/100 = 2875, a 15% margin, where later
        // rounds use 30%.
        SpawnValue = GoalValue - LastGoalValue + ((GoalValue - LastGoalValue) * 15 / 100);
        _AudioSystem.PlayMusic(AudioName.MainTheme);
        ResetRoundSet();
    }
    /// <summary>
    /// While the round timer runs, it posts the remaining seconds every frame and ends the round
    /// once time reaches zero or below. The ready countdown runs separately and hands over to the
    /// timer when it finishes.
    /// </summary>
    void Update()
    {
        if (isCountdown)
        {
            if (RoundTime > 0)
            {

                RoundTime -= Time.deltaTime;
                InfoToTimer.Seconds = RoundTime;
                this.PostEvent(EventID.UpdateTimer, InfoToTimer);
            }
            else
            {
                EndGame();
            }
        }
        if (isCountdownReady)
        {

            if (WaitTime > 1)
            {
                WaitTime -= Time.deltaTime;

                UIGameManager.Instance.SetWaiting((int)WaitTime);
            }
            else if (WaitTime <= 1)
            {
                isCountdown = true;
                isCountdownReady = false;
                WaitTime = 4;
            }
        }
    }
    void ResetRoundSet()
    {
        SettingMaxSpawn.BigGoldMaxRange = 6;
        SettingMaxSpawn.BigRockMaxRange = 6;
        SettingMaxSpawn.MediumRockMaxRange = 6;
        SettingMaxSpawn.BigBoneMaxRange = 6;
    }
    void IncreaseItemValue()
    {
        isIncreaseItemValue = true;
    }
    void BuyItemSuccess(Item _item)
    {
        // The price comes out of the same total that EndGame compares with GoalValue, so buying
        // lowers the score counted toward the goal.
        CurrentValue -= _item.CurrentPrice;
        this.PostEvent(EventID.UpdateScoreUI, new ScoreInfo(CurrentValue));
    }
    void IncreaseItem()
    {
        ItemQuantity++;
    }
    void DecreaseItem()
    {
        ItemQuantity--;
    }
    void PrepareBeforeGameStart()
    {
        // Setting Level 
        LastGoalValue = GoalValue;
        // Example with goal 2500: LastGoalValue is 2500, GoalValue is 2500 + 750 = 3250, and
        // SpawnValue is 750 + 225 = 975. Integer division drops fractions.
        GoalValue = LastGoalValue + (LastGoalValue * 30 / 100);
        SpawnValue = GoalValue - LastGoalValue + ((GoalValue - LastGoalValue) * 30 / 100);

        // When the spawned value reaches the threshold, each range drops by one and the threshold
        // moves up by 1500, so this happens at most once per round.
        if (SpawnValue >= ValueToChangeSetting)
        {
            SettingMaxSpawn.BigGoldMaxRange -= 1;   // Chỉnh tỉ lệ xuất hiện vàng Lớn 
            SettingMaxSpawn.BigRockMaxRange -= 1;   // Chỉnh tỉ lệ xuất hiện đá Lớn
            SettingMaxSpawn.MediumRockMaxRange -= 1;  // Chỉnh tỉ lệ xuất hiện đá Trung
            SettingMaxSpawn.BigBoneMaxRange -= 1;   // Chỉnh tỉ lệ xuất hiện Xương

            ValueToChangeSetting += 1500;            // Tăng giá trị để kiểm tra lần thay đổi tiếp theo
        }
        switch (Mode)
        {
            case GameMode.SinglePlayer:
                RoundTime = 60f;
                break;
            case GameMode.CoopPlayer:
                RoundTime = 80f;
                break;
        }
        // Spawn Goal item
        this.PostEvent(EventID.StartSpawn, new SpawnRoundInfo(SpawnValue));
        UIGameManager.Instance.SetTargetGold();
    }
    /// <summary>
    /// Restores the first round's goal, score and spawn value (2875). It leaves
    /// ValueToChangeSetting, the max ranges and Mode untouched.
    /// </summary>
    void ResetGame()
    {
        GoalValue = 2500;
        Round = 1;
        CurrentValue = 0;
        LastGoalValue = 0;
        SpawnValue = GoalValue - LastGoalValue + ((GoalValue - LastGoalValue) * 15 / 100);
        UIGameManager.Instance.ResetUI();
        Background.sprite = sprbackgound1;
        _AudioSystem.PlayMusic(AudioName.MainTheme);
    }
    /// <summary>
    /// Uses the SpawnValue already prepared rather than calling PrepareBeforeGameStart. Only single
    /// player posts a player position.
    /// </summary>
    void StartGame()
    {
        switch (Mode)
        {
            case GameMode.SinglePlayer:
                RoundTime = 60f;
                // Setup position of player // 
                this.PostEvent(EventID.SetupPlayerPosition, new PlayerPositionInfo(new Vector2(0, 5.8f)));
                break;
            case GameMode.CoopPlayer:
                RoundTime = 80f;
                break;
        }

        // Spawn Goal item 
        this.PostEvent(EventID.StartSpawn, new SpawnRoundInfo(SpawnValue));

        // Count Down ready to play
        isCountdownReady = true;
    }
    /// <summary>
    /// Reached from Update on timeout or from UpdateScore when no items remain. The outcome
    /// compares the running total with GoalValue.
    /// </summary>
    void EndGame()
    {
        this.PostEvent(EventID.StopHook);
        isCountdown = false;
        ItemQuantity = 0;
        _AudioSystem.StopSound(AudioName.PullSFX);
        _AudioSystem.StopSound(AudioName.HookSFX);
        if (CheckGameState())
        {
            this.PostEvent(EventID.WinGame);
        }
        else
        {
            // Round becomes 0 so that a later NextRound brings it back to 1.
            Round = 0;
            ValueToChangeSetting = 2500;
            ResetRoundSet();

            this.PostEvent(EventID.LoseGame);
        }
        // The best score is saved on wins and losses alike, but only when it beats the stored
        // value or no value exists yet.
        if (PlayerPrefs.HasKey("BestScore"))
        {
            int OldScore = PlayerPrefs.GetInt("BestScore");
            if (CurrentValue > OldScore)
                PlayerPrefs.SetInt("BestScore", CurrentValue);
        }
        else
        {
            PlayerPrefs.SetInt("BestScore", CurrentValue);
        }
    }

    /// <summary>
    /// Pulls that land outside the running timer are ignored entirely, including the item count
    /// decrement.
    /// </summary>
    void UpdateScore(SuccessInfo info)
    {
        if (isCountdown)
        {
            if (isIncreaseItemValue)
            {
                CurrentValue += (info.Value * 2);
                UIGameManager.Instance.ShowScoreGot(info.Value * 2);
                isIncreaseItemValue = false;
            }
            else
            {
                CurrentValue += info.Value;
                UIGameManager.Instance.ShowScoreGot(info.Value);
            }


            ItemQuantity--;
            this.PostEvent(EventID.UpdateScoreUI, new ScoreInfo(CurrentValue));
            if (ItemQuantity <= 0)
            {
                EndGame();
            }
        }
    }

    void NextRound()
    {
        _AudioSystem.StopSound(AudioName.WinTheme);
        _AudioSystem.PlayMusic(AudioName.MainTheme);
        // Round is counted up before the goal is raised and the items spawned, so the spawn reads
        // the new round's number; the UI updates below read the new values.
        Round += 1;
        PrepareBeforeGameStart();
        isCountdownReady = true;
        // Rounds 5 to 9 use the second background and rounds 10 onward the third. Earlier rounds
        // keep the current sprite.
        if (Round >= 5 && Round < 10)
        {
            Background.sprite = sprbackgound2;
        }
        else if (Round >= 10)
        {
            Background.sprite = sprbackgound3;
        }
        UIGameManager.Instance.SetLevelUI();
    }
    void ChangeMode(GameMode mode)
    {
        Mode = mode;
    }
    bool CheckGameState()
    {
        return CurrentValue >= GoalValue;
    }

    void AddTime()
    {
        RoundTime += 10f;
    }
}
