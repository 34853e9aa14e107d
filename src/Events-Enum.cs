/// <summary>
/// Names the events, game modes, pool tags and sound types shared across the game, with blank lines
/// grouping related events.
/// </summary>
public enum EventID
{
    StartGame,
    ChangeMode,

    StartSpawn,
    NextRound,

    SetupPlayerPosition,
    HitItem,
    MissedHook,
    TakeGoldSuccess,

    UpdateTimer,
    UpdateScoreUI,
    WinGame,
    LoseGame,

    InceaseItem,
    DecreaseItem,
    StopHook,

    ResetGame,

    SetupShopUI,
    BuyItem,
    AddNewItem,

    UpdateInventory,
    BuyItemSuccess,
    UseItem,
    AddTime,
    RemoveItemAfterUse,
    IncreaseItemValue,
    UseRedBull,
    Pulling,
    Idle,
    UseSteelClaw,
    FullInventory
}
public enum GameMode
{
    SinglePlayer,
    CoopPlayer
}
public enum PoolTag
{
    /// <summary>
    /// Pool tags spell BB_Diamond where ItemType spells BBDiamond, and they add TNT and explosion
    /// entries.
    /// </summary>
    BigGold, MediumGold, SmallGold, BigRock, MediumRock, SmallRock, Diamond,
    SmallBone, BigBone, BB_Diamond, BB, TNT, Explosion, explosionEffect
}

public enum SoundType
{
    SFX, Music
}
