/*
 * Controls the miner character. It forwards input taps to the hook system, ticks the hook every
 * frame, and reacts to dispatcher events for position, inventory, item use, pulling, idling and
 * losing. Pulling and Idle share the CanUseExplosion flag, so a thrown explosive launches only
 * while a pull carrying an item is under way. Listeners and the hook, use and animation systems
 * are all set up in Start, so events posted before Start runs are not received.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using LormeTo;

public class Player : MonoBehaviour
{
    [Inject]
    IInputManager _InputManager;
    [Inject]
    IAnimationSystem _AnimationSystem;
    [Inject]
    AudioManager _AudioSystem;
    [Inject]
    IHookSystem _HookSystem;
    [Inject]
    IInventorySystem _InventorySystem;
    [Inject]
    IUseItem _UseSystem;
    [Inject]
    ObjectPooling _ObjectPooling;

    /// <summary>
    /// Kept in fields so the exact delegate instances handed to the dispatcher remain reachable.
    /// </summary>
    System.Action<object> SetupPositionAction, AddItemAction, UseItemAction, LoseGameAction, PullingAction, IdleAction;

    [SerializeField]
    Transform HookTransform;
    [SerializeField]
    SpriteRenderer UsedItemRender;

    Animator animator;

    /// <summary>
    /// Set from the pull info when a pull begins and cleared by Idle; UseItem reads it to choose
    /// the throw path.
    /// </summary>
    bool CanUseExplosion;

    private void Start()
    {
        animator = GetComponent<Animator>();

        // Each wrapper casts the untyped event payload to the type its handler expects.
        SetupPositionAction = (param) => { SetupPosition((PlayerPositionInfo)param); };
        AddItemAction = (param) => { AddItem((Item)param); };
        UseItemAction = (param) => { UseItem((UseItemInfo)param); };
        LoseGameAction = (param) => { ClearItemWhenLose(); };
        PullingAction = (param) => { Pulling((PullingInfo)param); };
        IdleAction = (param) => { Idle(); };

        _InputManager.RegisterPlayerHook(Hook);

        this.RegisterListener(EventID.SetupPlayerPosition, SetupPositionAction);
        this.RegisterListener(EventID.AddNewItem, AddItemAction);
        this.RegisterListener(EventID.UseItem, UseItemAction);
        this.RegisterListener(EventID.LoseGame, LoseGameAction);
        this.RegisterListener(EventID.Pulling, PullingAction);
        this.RegisterListener(EventID.Idle, IdleAction);

        _HookSystem.Init(HookTransform);
        _UseSystem.Init(this);
        _AnimationSystem.Init(animator);
        _AudioSystem.PlaySFX(AudioName.HandClankSFX);
    }

    private void Update()
    {
        _HookSystem.Tick();
    }

    private void SetupPosition(PlayerPositionInfo info)
    {
        transform.position = info.Position;
    }

    private void Hook()
    {
        // Taps are ignored unless GameController reports the round running.
        if (GameController.Instance.GetGameRunningState)
        {
            // The launch sound plays only from the ready state, but ExecuteHook is still called in
            // every state and decides itself what a tap does then.
            if (_HookSystem.GetHookState == HookSpearState.ReadyToExecute)
            {
                _AudioSystem.PlaySFX(AudioName.HookSFX);
            }
            _HookSystem.ExecuteHook();
        }
    }

    private void Pulling(PullingInfo info)
    {
        // Stops the hook sound before the pull clank and a catch sound chosen by mass. A null info
        // still plays the animation and clank but leaves CanUseExplosion unchanged.
        _AudioSystem.StopSound(AudioName.HookSFX);
        _AnimationSystem.Pull();
        _AudioSystem.PlaySFX(AudioName.HandClankSFX);

        if (info != null)
        {
            switch (info.ItemMass)
            {
                case MassType.Heavy:
                    _AudioSystem.PlaySFX(AudioName.BigCatchSFX);
                    break;
                case MassType.Medium:
                    _AudioSystem.PlaySFX(AudioName.MediumCatchSFX);
                    break;
                case MassType.Light:
                    _AudioSystem.PlaySFX(AudioName.SmallCatchSFX);
                    break;
            }


            CanUseExplosion = info.isHaveItem;
        }

    }

    private void Idle()
    {
        _AnimationSystem.Idle();
        CanUseExplosion = false;
        // Ends the clank sound that Pulling started.
        _AudioSystem.StopSound(AudioName.HandClankSFX);
    }

    private void AddItem(Item NewItem)
    {
        _InventorySystem.AddItem(NewItem);
    }

    private void UseItem(UseItemInfo UsedItem)
    {
        // The throw path needs both a pull carrying an item and an Explosion item. An Explosion
        // used with nothing hooked falls to the general path and is consumed there like any other
        // item.
        if (CanUseExplosion && UsedItem.ItemToUse.Type == ItemUseType.Explosion)
        {
            _AnimationSystem.ThrowExplosion();
            _UseSystem.Use(UsedItem.ItemToUse.Type);
            _InventorySystem.UseItem(UsedItem);

            // A pooled explosion is spawned at the hook base and sent along the rope, from the
            // hook base toward the hook's first child.
            Explosion Explo = _ObjectPooling.SpawnObject(PoolTag.Explosion,HookTransform.position,Quaternion.identity).GetComponent<Explosion>();
            Vector2 Direction =  HookTransform.GetChild(0).position - HookTransform.position;    
            Explo.SetDirectionToMove(Direction);
            
        }
        else
        {
            _AnimationSystem.UseItem();
            _UseSystem.Use(UsedItem.ItemToUse.Type);
            _InventorySystem.UseItem(UsedItem);
            // Shows the used item's sprite on the player until HideUsedItemEffect clears it one
            // second later.
            UsedItemRender.sprite = UsedItem.ItemToUse.sprite;
            StartCoroutine(HideUsedItemEffect());
        }

    }

    IEnumerator HideUsedItemEffect()
    {
        // Uses scaled time, so while the game is paused with timeScale 0 the sprite stays visible.
        yield return new WaitForSeconds(1f);
        UsedItemRender.sprite = null;
    }


    private void ClearItemWhenLose()
    {
        _InventorySystem.ClearInventory();
    }

    /// <summary>
    /// Public entry for removing the hooked item. The hook system discards it, then a pooled
    /// explosion effect appears at the hook's first child.
    /// </summary>
    public void DestroyItemTook()
    {
        _HookSystem.DestroyItemTook();
        _ObjectPooling.SpawnObject(PoolTag.explosionEffect, HookTransform.GetChild(0).position, Quaternion.identity);
    }

    private void OnDrawGizmos()
    {
        // Needs HookTransform to have at least one child, as UseItem and DestroyItemTook also do.
        Transform HookPoint = HookTransform.GetChild(0);
        Gizmos.DrawLine(HookTransform.position, HookPoint.position);
    }




}
