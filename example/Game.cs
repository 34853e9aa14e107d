using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Plays the main scene from typed commands, as a player does with the mouse, a finger and the
/// keys, and shows the screen as text.
/// </summary>
public class Game
{
    public const string Usage = "commands: start | wait S | click | touch | key N | use N | slot N | buy | next | exit | pause | resume | setting | sound | sfx | music | best | quit";

    public readonly MainScene Scene;
    readonly Dictionary<string, (string button, Action click)> buttons;

    public Game(int seed)
    {
        Scene = MainScene.Load(seed);
        UIGameManager ui = Scene.Ui;
        buttons = new Dictionary<string, (string, Action)>
        {
            ["start"] = ("btnStart", ui.OnClickStart),
            ["buy"] = ("btnBuy", ui.OnClickBuy),
            ["next"] = ("btnNextRound", ui.OnClickNextRound),
            ["exit"] = ("btnExit", ui.OnClickExit),
            ["pause"] = ("btnPause", ui.OnClickPause),
            ["resume"] = ("btnResume", ui.OnClickResume),
            ["setting"] = ("btnSetting", ui.OnClickSetting),
            ["sound"] = ("btnSoundSetting", ui.OnClickSoundSetting),
            ["sfx"] = ("sldSFX", () => { ui.OnClickSwitch(Scene.SfxSwitch); ui.OnSoundSliderChange(); }),
            ["music"] = ("sldMusic", () => { ui.OnClickSwitch(Scene.MusicSwitch); ui.OnMusicSliderChange(); }),
            ["best"] = ("btnBestScore", ui.OnClickBestScore),
        };
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            EngineHost.Step(MainScene.FrameSeconds);
    }

    /// <summary>Runs one command and returns the screen after it, or null for quit.</summary>
    public string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault() ?? "";
        int n = -1;
        if (words.Length == 2 && !int.TryParse(words[1], out n))
            n = -1;
        string note = null;
        if (command == "quit" && words.Length == 1)
            return null;
        if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
        {
            Wait(seconds);
            return View();
        }
        if (words.Length == 1 && buttons.TryGetValue(command, out var button))
            note = Press(Scene.Buttons[button.button], button.click);
        else if (words.Length == 1 && command == "click")
            EngineHost.Click(FieldCover());
        else if (words.Length == 1 && command == "touch")
            EngineHost.Tap(FieldCover());
        else if (command == "key" && n >= 0 && n <= 9)
            EngineHost.PressKey(KeyCode.Alpha0 + n);
        else if (command == "use" && n >= 0 && n < 4)
            EngineHost.Tap(Scene.Inventory[n].gameObject);
        else if (command == "slot" && n >= 0 && n < 4)
            note = Press(Scene.Ui.ShopItems[n].gameObject, () => Scene.Ui.OnClickItemSlot(Scene.Ui.ShopItems[n].gameObject));
        else
            return Usage;
        EngineHost.Step(MainScene.FrameSeconds);
        return note == null ? View() : note + "\n" + View();
    }

    /// <summary>A click reaches a button only while it shows; its handler's error is logged, as Unity does.</summary>
    static string Press(GameObject target, Action click)
    {
        if (!target.activeInHierarchy)
            return target.name + " is not showing";
        try
        {
            click();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
        return null;
    }

    /// <summary>The pause background covers the whole screen, so a press on the field lands on it.</summary>
    GameObject FieldCover() => Scene.Ui.PauseBackground.activeInHierarchy ? Scene.Ui.PauseBackground : null;

    static string Plain(string name) => name.Replace("(Clone)", "");

    public string View()
    {
        UIGameManager ui = Scene.Ui;
        var lines = new List<string>();
        foreach (TextMeshProUGUI text in new[] { ui.txtLevel, ui.txtTargetGold, ui.txtGold, ui.txtTime, ui.txtScoreGot, ui.txtShopGold, ui.txtItemInfo, ui.txtBestScore })
        {
            if (text.gameObject.activeInHierarchy)
                lines.Add(text.name + ": " + text.text);
        }
        lines.Add($"sldTimer: {ui.sldTimer.value:0.0}");
        var popups = new[] { ui.StartPopup, ui.WinPopup, ui.LosePopup, ui.ShopPopup, ui.PauseBackground, ui.SettingBar, ui.SoundSettingPopup, ui.BestScorePopup };
        lines.Add("popups: " + string.Join(", ", popups.Where(p => p.activeInHierarchy).Select(p => p.name)));
        if (ui.imgWaiting.gameObject.activeInHierarchy)
            lines.Add("countdown: " + ui.imgWaiting.sprite?.name);
        if (ui.ShopPopup.activeInHierarchy)
        {
            lines.Add("shop: " + string.Join(" | ", ui.ShopItems.Select((slot, i) => !slot.gameObject.activeInHierarchy ? $"{i} -"
                : $"{i} {slot.Type} {MainScene.Get<TextMeshProUGUI>(slot, "Price").text}{(MainScene.Get<ParticleSystem>(slot, "LightEffect").isPlaying ? " (chosen)" : "")}")));
        }
        lines.Add("inventory: " + string.Join(" | ", Scene.Inventory.Select((slot, i) => slot.IsEmpty ? $"{i} -"
            : $"{i} {MainScene.Get<UnityEngine.UI.Image>(slot, "Icon").sprite.name.Replace("Icon", "")} {MainScene.Get<TextMeshProUGUI>(slot, "txtStackCount").text}".TrimEnd())));
        float angle = Scene.Hook.eulerAngles.z > 180 ? Scene.Hook.eulerAngles.z - 360 : Scene.Hook.eulerAngles.z;
        bool atRest = Vector2.Distance(Scene.Claw.transform.localPosition, new Vector2(1, -0.2f)) < 0.01f;
        var carried = Scene.Claw.GetComponentsInChildren<UndergroundItem>(false);
        lines.Add($"claw: {angle:0}°, {(atRest ? "at rest" : "out")}" + string.Concat(carried.Select(i => $", carrying {Plain(i.name)} {MainScene.Get<int>(i, "_Value")}")));
        lines.Add($"player: {Scene.Player.transform.position}" + (Scene.UsedItem.sprite != null ? $", using {Scene.UsedItem.sprite.name.Replace("Icon", "")}" : ""));
        lines.Add("background: " + Scene.Background.sprite.name);
        var items = UnityEngine.Object.FindObjectsOfType<UndergroundItem>().Except(carried).ToList();
        lines.Add($"items: {items.Count}, worth {items.Sum(i => MainScene.Get<int>(i, "_Value"))}: "
            + string.Join(", ", items.Select(i => $"{Plain(i.name)} {i.transform.position}")));
        var sounds = MainScene.Get<List<Sound>>(UnityEngine.Object.FindObjectOfType<AudioManager>(), "Sounds").Where(s => s.Source != null && s.Source.isPlaying).ToList();
        lines.Add("music: " + string.Join(", ", sounds.Where(s => s.Type == SoundType.Music).Select(s => s.Name)));
        lines.Add("sounds: " + string.Join(", ", sounds.Where(s => s.Type == SoundType.SFX).Select(s => s.Name)));
        if (ui.SoundSettingPopup.activeInHierarchy)
            lines.Add($"switches: sfx {Scene.SfxSwitch.handleRect.GetComponent<UnityEngine.UI.Image>().sprite.name}, music {Scene.MusicSwitch.handleRect.GetComponent<UnityEngine.UI.Image>().sprite.name}");
        return string.Join("\n", lines);
    }
}
