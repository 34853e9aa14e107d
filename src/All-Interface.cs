/*
 * Declares the contracts for the animation, hook, inventory, input, shop and item-use subsystems.
 * Only signatures appear here, so the behaviour lives in implementing classes. Four of the
 * interfaces take an Init call that hands over their Animator, hook Transform, item list or
 * Player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IAnimationSystem
{
    void Init(Animator _animator);
    void ResetAnimation();
    void Idle();
    void Hook();
    void Pull();
    void UseItem();
    void ThrowExplosion();
}
public interface IHitItem
{
    HitInfo Hitted();
}
public interface IHookSystem
{
    void Init(Transform Hook);
    void ExecuteHook();
    void Hooking();
    void Tick();
    void DestroyItemTook();
    /// <summary>
    /// Read-only, so callers can check the hook's phase but not set it.
    /// </summary>
    HookSpearState GetHookState { get; }
}
public interface IInventorySystem
{
    void AddItem(Item _item);
    void RemoveItem(UseItemInfo _item);
    void ClearInventory();
    void UseItem(UseItemInfo _item);
}
public interface IInputManager
{
    /// <summary>
    /// Each Register method's callback matches the arguments of its On counterpart: none for the
    /// hook, an int slot for item use.
    /// </summary>
    void RegisterPlayerHook(System.Action callback);
    void OnPlayerHook();
    void RegisterPlayerUseItem(Action<int> callback);
    void OnPlayerUseItem(int SlotID);
}
public interface IShopManager
{
    void Init(List<Item> _items);
    HashSet<Item> GetItems(int Round);
    Item Buy(ItemUseType Type);
}
public interface IUseItem
{
    void Init(Player _player);
    void Use(ItemUseType type);
}
