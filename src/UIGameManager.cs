/*
 * Drives the in-game HUD and popups. It listens for timer, score, win, lose, purchase and
 * full-inventory events, and turns button clicks into StartGame, NextRound, ResetGame and BuyItem
 * events. Buying takes two steps: OnClickItemSlot remembers a slot and its item type, OnClickBuy
 * posts that type, and the BuyItemSuccess event then hides the remembered slot. After a win, the
 * win popup gives way to the shop after three seconds, and the next-round button closes the shop
 * again.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using Zenject;
using LormeTo;

public class UIGameManager : BaseSingleton<UIGameManager>
{
    [Header("UI Elements")]
    public Canvas InventoryUI;
    public TextMeshProUGUI txtTime;
    public TextMeshProUGUI txtGold;
    public TextMeshProUGUI txtShopGold;
    public TextMeshProUGUI txtTargetGold;
    public TextMeshProUGUI txtItemInfo;
    public TextMeshProUGUI txtLevel;
    public TextMeshProUGUI txtScoreGot;
    public TextMeshProUGUI txtBestScore;
    public Button btnPauseGame;
    public Button btnResumeGame;
    public Slider sldTimer;
    public Image imgWaiting;
    public GameObject StartPopup;
    public GameObject ShopPopup;
    public GameObject WinPopup;
    public GameObject LosePopup;
    public GameObject PauseBackground;
    public GameObject SettingBar;
    public GameObject SoundSettingPopup;
    public GameObject BestScorePopup;
    public Sprite[] WaitTimeSprites;
    public ItemSlot[] ShopItems;
    public Sprite SwitchOn,SwitchOff;

    [Inject]
    AudioManager _AudioSystem;

    System.Action<object> UpdateTimeAction;
    System.Action<object> UpdateGoldAction, WinGameAction, LoseGameAction,BuySuccessAction, FullInventoryAction;
    /// <summary>
    /// Greek culture groups thousands with a dot, so "0,0" renders 12500 as 12.500 and 5 as 05.
    /// </summary>
    CultureInfo elGR = CultureInfo.CreateSpecificCulture("el-GR");
   

    /// <summary>
    /// Gold amount currently shown. SmoothUpdateGold steps it toward each new total, and it starts
    /// at 0.
    /// </summary>
    int CurrentValue;
    /// <summary>
    /// Slot last clicked in the shop; BuySuccess hides it once a purchase goes through.
    /// </summary>
    GameObject LastBuySlot;
    /// <summary>
    /// Item type chosen in the shop. It is reset to None after a buy request is posted.
    /// </summary>
    ItemUseType ItemType;

    void Start()
    {
        // Each handler casts the event payload to the type it reads; handlers for events without a
        // payload ignore it.
        UpdateTimeAction = (param) => { UpdateTime((TimeInfo)param); };
        UpdateGoldAction = (param) => { UpdateGold((ScoreInfo)param); };
        WinGameAction = (param) => { WinGame(); };
        LoseGameAction = (param) => { LoseGame(); };
        BuySuccessAction = (param) => { BuySuccess(); };
        FullInventoryAction = (param) => { FullInventory();  };

        this.RegisterListener(EventID.UpdateTimer, UpdateTimeAction);
        this.RegisterListener(EventID.UpdateScoreUI, UpdateGoldAction);
        this.RegisterListener(EventID.WinGame, WinGameAction);
        this.RegisterListener(EventID.LoseGame, LoseGameAction);
        this.RegisterListener(EventID.BuyItemSuccess, BuySuccessAction);
        this.RegisterListener(EventID.FullInventory, FullInventoryAction);

        //Set Init UI values
        txtTime.SetText("60");
        // The round number follows a literal 0, so round 3 reads 03.
        txtLevel.SetText("Màn:  0" + GameController.Instance.GetRound);
        txtTargetGold.SetText(GameController.Instance.GetGoalValue.ToString("0,0", elGR));
        // The timer slider starts full, and UpdateTime then lowers it with the seconds remaining.
        sldTimer.value = sldTimer.maxValue;
    }

    private void FullInventory()
    {
        txtItemInfo.SetText("Túi đồ của bạn đã đầy");
    }

    void ShowHidePopup(GameObject Popup)
    {
        // Toggles rather than sets, so callers pair calls, such as NextScene hiding the win popup
        // and then showing the shop.
        Popup.SetActive(!Popup.activeInHierarchy);
    }

    private void UpdateTime(TimeInfo info)
    {
        // Seconds are truncated for the label, so 12.7 shows 12, while the slider keeps the
        // fractional value.
        int time = (int)info.Seconds;
        txtTime.SetText(time.ToString());
        sldTimer.value = info.Seconds;
    }
    private void UpdateGold(ScoreInfo info)
    {
        _AudioSystem.PlaySFX(AudioName.UpdateScoreSFX);
        StartCoroutine(SmoothUpdateGold(info.Gold));
    }

    /// <summary>
    /// Every 0.01 s the shown value moves a fraction t of the remaining gap, with t rising by 0.1
    /// each step. Going from 0 toward 1000, the first two steps give 100, then 280. The loop ends
    /// only after t passes 1, and Mathf.Lerp clamps t, so the final pass lands exactly on the
    /// target.
    /// </summary>
    IEnumerator SmoothUpdateGold(int _NewValue)
    {
        float t= 0 ;

        while (t <= 1)
        {
            yield return new WaitForSeconds(0.01f);
            t += 0.1f;
            CurrentValue = (int)Mathf.Lerp(CurrentValue, _NewValue, t);
            txtGold.SetText(CurrentValue.ToString("0,0", elGR));
            txtShopGold.SetText(CurrentValue.ToString("0,0", elGR));
        }


    }

    void WinGame()
    {
        // While the shop is already open, win events are ignored, so the win sequence does not
        // restart during shopping.
        if (!ShopPopup.activeInHierarchy)
        {
            _AudioSystem.StopSound(AudioName.MainTheme);
            _AudioSystem.PlayMusic(AudioName.WinTheme);
            ShowHidePopup(WinPopup);
            // The timer display is refilled at once for the next round.
            sldTimer.value = sldTimer.maxValue;
            txtTime.SetText("60");
            StartCoroutine(NextScene());
        }
        
    }

    void LoseGame()
    {
        // Only the first LoseGame event shows the popup; repeats while it is visible are skipped.
        if (!LosePopup.activeInHierarchy)
        {
            _AudioSystem.StopSound(AudioName.MainTheme);
            _AudioSystem.PlayMusic(AudioName.LoseTheme);
            ShowHidePopup(LosePopup);
        }
        
    }

    IEnumerator NextScene()
    {
        yield return new WaitForSeconds(3);
        ShowHidePopup(WinPopup);
        ShowHidePopup(ShopPopup);
        // Raises the inventory canvas above canvases with lower sort order while the shop is open;
        // OnClickNextRound sets it back to 1.
        InventoryUI.sortingOrder = 2;
    }




    /// <summary>
    /// Hides the slot chosen in OnClickItemSlot, stops its glow and forgets it, so the next
    /// purchase needs a fresh selection.
    /// </summary>
    void BuySuccess()
    {
        _AudioSystem.PlaySFX(AudioName.ConfirmBuyItemSFX);
        LastBuySlot.SetActive(false);
        if (LastBuySlot != null)
        {
            LastBuySlot.GetComponent<ItemSlot>().StopParticle();
        }

        LastBuySlot = null;


    }

    IEnumerator HideScoreGot()
    {
        yield return new WaitForSeconds(0.5f);
        txtScoreGot.SetText(string.Empty);
    }

    /// <summary>
    /// The floating score clears itself half a second later; each call schedules its own clear.
    /// </summary>
    public void ShowScoreGot(int _value)
    {
        txtScoreGot.SetText("+" + _value);
        StartCoroutine(HideScoreGot());
    }

    /// <summary>
    /// Rewrites the goal, gold, time and level labels from GameController's current values.
    /// </summary>
    public void ResetUI()
    {
        txtTargetGold.SetText(GameController.Instance.GetGoalValue.ToString("0,0", elGR));
        txtGold.SetText("0");
        txtTime.SetText("60");

        SetLevelUI();

    }

    public void SetWaiting(int seconds)
    {

        // Zero or a negative count hides the countdown image.
        if (seconds <= 0)
        {
            imgWaiting.gameObject.SetActive(false);
            return;
        }

        // A count of n shows WaitTimeSprites[n-1], so 3 gives index 2, the first sprite the start
        // and next-round buttons show. The array needs as many entries as the largest count
        // passed.
        imgWaiting.sprite = WaitTimeSprites[seconds - 1];
    }

    public void SetLevelUI()
    {

        // Pads the round to two digits, so round 7 reads 07 and round 12 reads 12.
        txtLevel.SetText("Màn:  " + GameController.Instance.GetRound.ToString("00"));
    }

    public void SetTargetGold()
    {
        txtTargetGold.SetText(GameController.Instance.GetGoalValue.ToString("0,0", elGR));
    }

    public void SetupShopUI(HashSet<Item> SellList)
    {
        // The set is copied to an array so slots can be filled by index, in the set's enumeration
        // order. ShopItems needs at least as many slots as the set has items, and extra slots keep
        // whatever state they had.
        Item[] _SellList = SellList.ToArray();

        for (int i = 0; i < _SellList.Length; i++)
        {
            ShopItems[i].gameObject.SetActive(true);
            ShopItems[i].SetSlotvalue(_SellList[i]);
        }
        txtItemInfo.SetText("Chào mừng bạn đến với cửa hàng");
    }

    public void OnClickStart()
    {
        _AudioSystem.PlaySFX(AudioName.ClickButtonSFX);
        ShowHidePopup(StartPopup);
        // Shows the countdown image at its third sprite before the start event; SetWaiting then
        // swaps sprites and hides the image at zero.
        imgWaiting.gameObject.SetActive(true);
        imgWaiting.sprite = WaitTimeSprites[2];
        this.PostEvent(EventID.StartGame);
    }

    public void OnClickNextRound()
    {
        _AudioSystem.PlaySFX(AudioName.ClickButtonSFX);
        ShowHidePopup(ShopPopup);
        imgWaiting.gameObject.SetActive(true);
        imgWaiting.sprite = WaitTimeSprites[2];
        this.PostEvent(EventID.NextRound);

        InventoryUI.sortingOrder = 1;
    }

    /// <summary>
    /// Expects the lose popup to be showing: toggling it hides it, and toggling the start popup
    /// brings the title screen back.
    /// </summary>
    public void OnClickExit()
    {
        _AudioSystem.PlaySFX(AudioName.ClickButtonSFX);
        this.PostEvent(EventID.ResetGame);
        ShowHidePopup(LosePopup);
        ShowHidePopup(StartPopup);
    }

    public void OnClickSetting()
    {
        _AudioSystem.PlaySFX(AudioName.ClickButtonSFX);
        ShowHidePopup(SettingBar);
    }

    public void OnClickSoundSetting()
    {
        _AudioSystem.PlaySFX(AudioName.ClickButtonSFX);
        ShowHidePopup(SoundSettingPopup);
    }

    public void OnClickItemSlot(GameObject slot)
    {
        _AudioSystem.PlaySFX(AudioName.ClickButtonSFX);
        // Stops the glow on the previous choice before highlighting the new one, so only one slot
        // chosen this way glows at a time.
        if (LastBuySlot != null)
        {
            LastBuySlot.GetComponent<ItemSlot>().StopParticle();
        }

        LastBuySlot = slot;

        ItemSlot CurrentSlot = slot.GetComponent<ItemSlot>();
        ItemType = CurrentSlot.Type;
        CurrentSlot.PlayParticle();
        txtItemInfo.SetText(CurrentSlot.Description);
    }

    public void OnClickBuy()
    {
        // With no slot chosen, or just after a buy request, ItemType is None and the click does
        // nothing.
        if (ItemType != ItemUseType.None)
        {
            _AudioSystem.PlaySFX(AudioName.ClickButtonSFX);
            this.PostEvent(EventID.BuyItem, new BuyInfo(ItemType));
            ItemType = ItemUseType.None;
        }
    }

    public void OnClickPause()
    {
        _AudioSystem.PlaySFX(AudioName.ClickButtonSFX);
        // timeScale 0 also stalls the WaitForSeconds coroutines here and in Player until
        // OnClickResume restores 1.
        Time.timeScale = 0;
        PauseBackground.SetActive(true);
    }

    public void OnClickResume()
    {
        _AudioSystem.PlaySFX(AudioName.ClickButtonSFX);
        Time.timeScale = 1;
        PauseBackground.SetActive(false);
    }

    public void OnClickSwitch(Slider TargetSlider)
    {
        _AudioSystem.PlaySFX(AudioName.ClickButtonSFX);
        // The slider acts as a two-state switch: negating its value flips between 1 and -1, and -1
        // selects the SwitchOff sprite.
        TargetSlider.value = TargetSlider.value * -1;
        TargetSlider.handleRect.GetComponent<Image>().sprite = TargetSlider.value == -1 ? SwitchOff : SwitchOn;
        
    }

    

    public void OnSoundSliderChange()
    {
        // Each change flips the mute flag; the slider's own value is never read.
        _AudioSystem.SetMuteSFX =  !_AudioSystem.SetMuteSFX;
    }

    public void OnMusicSliderChange()
    {
        _AudioSystem.SetMuteMusic = !_AudioSystem.SetMuteMusic;
    }

    public void OnClickBestScore()
    {
        _AudioSystem.PlaySFX(AudioName.ClickButtonSFX);
        // The best score comes from PlayerPrefs; with no stored key the label shows 0.
        if (PlayerPrefs.HasKey("BestScore"))
        {
            txtBestScore.SetText(PlayerPrefs.GetInt("BestScore").ToString("0,0", elGR));
        }
        else
        {
            txtBestScore.SetText("0");
        }
        ShowHidePopup(BestScorePopup);

    }
}
