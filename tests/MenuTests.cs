/*
 * Drives the menus through the start's commands: exiting after a loss, pausing and resuming, the
 * settings bar and sound popup, the effect and music switches, and the best-score popup read by a
 * second Game over the same prefs file.
 */
using System.Linq;
using LormeTo;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Starts round 1, reports the given gold and lets the 60-second timer run out.
    /// </summary>
    void LoseRound(int gold)
    {
        StartRound();
        EventDispatcherExtension.PostEvent(EventID.TakeGoldSuccess, new SuccessInfo(gold));
        Game.Wait(61);
    }

    [Fact]
    public void ExitAfterALossGoesBackToAFreshFirstRound()
    {
        WinRound();
        Do("next");
        WaitUntil(() => Controller.GetGameRunningState, 4);
        // Round 2 is left to time out, bringing up the lose popup.
        Game.Wait(61);
        Assert.True(Ui.LosePopup.activeSelf);
        Do("exit");

        // Exit resets to round 1 with the first target, no gold and a full timer.
        Assert.False(Ui.LosePopup.activeSelf);
        Assert.True(Ui.StartPopup.activeSelf);
        Assert.Equal("Màn:  01", Ui.txtLevel.text);
        Assert.Equal("2.500", Ui.txtTargetGold.text);
        Assert.Equal("0", Ui.txtGold.text);
        Assert.Equal("60", Ui.txtTime.text);
        Assert.True(Playing(AudioName.MainTheme));

        StartRound();
        // The new round spawns in the same worth range as a first round from a fresh start.
        Assert.InRange(FieldItems().Sum(Value), 2875 - 60, 2875);
    }

    [Fact]
    public void PauseStopsTheTimerTheSwingAndTheCastUntilResume()
    {
        StartRound();
        Do("pause");
        float angle = Scene.Hook.eulerAngles.z;
        Game.Wait(1);
        Assert.True(Ui.PauseBackground.activeSelf);
        // The hook's swing angle is unchanged after a paused second.
        Assert.Equal(angle, Scene.Hook.eulerAngles.z);
        Assert.Equal("60", Ui.txtTime.text);
        Do("resume");

        CastAt(EmptyLine());
        Do("pause");
        Vector3 claw = Scene.Claw.transform.position;
        Game.Wait(1);
        // A paused cast holds its height.
        Assert.Equal(claw.y, Scene.Claw.transform.position.y, 4);

        Do("resume");
        Game.Wait(0.1f);
        Assert.False(Ui.PauseBackground.activeSelf);
        Assert.NotEqual(claw.y, Scene.Claw.transform.position.y);
    }

    [Fact]
    public void TheSettingsBarAndTheSoundPopupOpenAndClose()
    {
        Do("setting", "sound");
        Assert.True(Ui.SettingBar.activeSelf);
        Assert.True(Ui.SoundSettingPopup.activeSelf);
        Do("sound", "setting");
        Assert.False(Ui.SoundSettingPopup.activeSelf);
        Assert.False(Ui.SettingBar.activeSelf);
    }

    [Fact]
    public void TheSwitchesMuteAndUnmuteEffectsAndMusic()
    {
        Do("setting", "sound", "sfx");
        Assert.Equal(Ui.SwitchOff, Scene.SfxSwitch.handleRect.GetComponent<UnityEngine.UI.Image>().sprite);
        // With effects off, clicking setting plays no click sound; once they are back on it plays
        // again.
        Do("setting");
        Assert.False(Playing(AudioName.ClickButtonSFX));
        Do("sfx", "setting");
        Assert.Equal(Ui.SwitchOn, Scene.SfxSwitch.handleRect.GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.True(Playing(AudioName.ClickButtonSFX));

        Do("music");
        Assert.Equal(Ui.SwitchOff, Scene.MusicSwitch.handleRect.GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.False(Playing(AudioName.MainTheme));
        Do("music");
        Assert.True(Playing(AudioName.MainTheme));
    }

    [Fact]
    public void TheBestScoreShowsWhatIsStoredAndSurvivesARestart()
    {
        Do("best");
        Assert.True(Ui.BestScorePopup.activeSelf);
        Assert.Equal("0", Ui.txtBestScore.text);
        Do("best");
        LoseRound(1500);

        // A Game with another seed reads the prefs file that SceneTest's environment variable
        // still names, so the stored 1500 shows as "1.500".
        var restarted = new Game(2);
        restarted.Do("best");
        Assert.Equal("1.500", restarted.Scene.Ui.txtBestScore.text);
    }
}
