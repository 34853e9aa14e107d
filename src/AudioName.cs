/// <summary>
/// Keys for the music tracks and sound effects passed to AudioManager's play and stop calls.
/// </summary>
public enum AudioName
{
    MainTheme,
    PopupSFX,
    HookSFX,
    PullSFX,
    UpdateScoreSFX,
    ConfirmBuyItemSFX,
    ExplosionSFX,
    BigCatchSFX,
    MediumCatchSFX,
    SmallCatchSFX,
    WinTheme,
    LoseTheme,
    ClickButtonSFX,
    HandClankSFX,
}
