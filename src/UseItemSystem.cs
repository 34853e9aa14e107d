using UnityEngine;

public class UseItemSystem : IUseItem
{
    private Player _Player;

    public void Init(Player _player)
    {
        _Player = _player;
    }

    /// <summary>
    /// Select the different function
    /// </summary>
    /// <param name="type"></param>
    public void Use(ItemUseType type)
    {
        switch(type)
        {
            case ItemUseType.Redbull:
                {
                    // Send signal and make the Hook more strong
                    LormeTo.EventDispatcherExtension.PostEvent(EventID.UseRedBull);
                }
                break;
            case ItemUseType.Clock:
                {
                    // Send signal increase the time process
                    LormeTo.EventDispatcherExtension.PostEvent(EventID.AddTime);
                }
                break;
            case ItemUseType.SteelClaw:
                {
                    // Send signal halt the hook prolong the time at once
                    LormeTo.EventDispatcherExtension.PostEvent(EventID.UseSteelClaw);
                }
                break;
            case ItemUseType.LuckyMedicine:
                {
                    // Send signal increase the item value
                    LormeTo.EventDispatcherExtension.PostEvent(EventID.IncreaseItemValue);
                }
                break;

        }
    }
}
