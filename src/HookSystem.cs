using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Drives the claw as a state machine: None resets and returns to ReadyToExecute, Execute extends,
/// Pull retracts to OriginPosition and then goes back to None.
/// </summary>
public class HookSystem : IHookSystem
{
    /// <summary>
    /// These variables are for update the current info.
    /// </summary>
    Action<object> HitAction;
    Action<object> MissedAction;
    Action<object> StopHookAction;
    Action<object> UseRedBullAction;

    Transform PlayerHook;
    Transform _HookSpear;
    HookSpear spear;

    HookSpearState State;
    MassType CarriedType;
    Vector3 Direction = Vector3.zero;
    Vector2 OriginPosition = new Vector2(1, -0.2f);
    float Speed;
    bool isCarried = false;

    HitInfo ItemTook;

    // Time calculator
    float StrongerTime;

    /// <summary>
    /// Registers four listeners on every call, so calling Init twice on one instance makes every
    /// event fire its handler twice.
    /// </summary>
    public void Init(Transform Hook)
    {
        HitAction = delegate (object param)
        {
            Hit((HitInfo)param);
        };
        MissedAction = delegate (object param)
        {
            Missed();
        };
        StopHookAction = delegate (object param)
        {
            StopHook();
        };
        UseRedBullAction = delegate (object param)
        {
            StrongerBuff();
        };

        LormeTo.EventDispatcherExtension.RegisterListener(EventID.HitItem, HitAction);
        LormeTo.EventDispatcherExtension.RegisterListener(EventID.MissedHook, MissedAction);
        LormeTo.EventDispatcherExtension.RegisterListener(EventID.StopHook, StopHookAction);
        LormeTo.EventDispatcherExtension.RegisterListener(EventID.UseRedBull, UseRedBullAction);

        PlayerHook = Hook;
        // The spear must be the first child of the hook transform.
        _HookSpear = Hook.GetChild(0);
        spear = _HookSpear.GetComponent<HookSpear>();

        // ROTATE HOOK
        PlayerHook.DORotate(new Vector3(0, 0, -160), 3, RotateMode.Fast).
            SetLoops(-1, LoopType.Yoyo).
            SetEase(Ease.Linear).
            SetId("HookRotate");
    }

    /// <summary>
    /// Reports the current state without changing it.
    /// </summary>
    public HookSpearState GetHookState
    { 
        get
        {
            return State;
        } 
    }

    /// <summary>
    /// Shot the hook from player to target
    /// </summary>
    public void ExecuteHook()
    {
        // A shot is ignored while the claw is moving or still carrying something, so repeated
        // input cannot restart it mid-swing.
        if(State == HookSpearState.ReadyToExecute && isCarried == false)
        {
            // Pause rotating
            DOTween.Pause("HookRotate");

            // The direction player need to go
            Direction = _HookSpear.position - PlayerHook.position;

            // Direction is not normalised, so extend speed also scales with the spear's distance
            // from the pivot.
            State = HookSpearState.Execute;
        }
    }

    /// <summary>
    /// The hook clink that enable by the catagory of clink item
    /// </summary>
    /// <param name="info"></param>
    private void Hit(HitInfo info)
    {
        // The first hit while the claw is empty attaches the item; later hits while carrying only
        // resume the BB behaviour on the struck object.
        if (isCarried == false && info != null)
        {
            ItemTook = info;
            CarriedType = ItemTook.Mass;
            ItemTook.ItemTransform.SetParent(_HookSpear);
            ItemTook.ItemTransform.localRotation = Quaternion.identity;

            Hooking();
        }
        // Special Item Effect
        else
        {
            // A null info with nothing carried falls through to here and is ignored.
            if (isCarried == true)
            {
                // if there is a BBNormal Item, run this
                if (info.BBNormal != null)
                {
                    info.BBNormal.ResumeRun();
                }
                // if there is a BBDiamond Item, run this
                if (info.BBDiamond != null)
                {
                    info.BBDiamond.ResumeRun();
                }
            }
        }
    }

    /// <summary>
    /// Missed the hook target so tell the hook move back to the origin place
    /// </summary>
    private void Missed()
    {
        // A miss retracts at the base speed of 20 whatever is carried or buffed.
        Speed = 20;
        State = HookSpearState.Pull;
        // Post Null Event to See the player isHaveItem
        LormeTo.EventDispatcherExtension.PostEvent(EventID.Pulling);
    }

    /// <summary>
    /// StopHook (Auto)
    /// </summary>
    private void StopHook()
    {
        // Returns any held item to its own state before the references are dropped, so it is not
        // left parented to the spear.
        if (ItemTook != null)
        {
            // Return Transform back to original
            ItemTook.Interactable.ResetItem(ItemTook.ItemTransform);
        }
        isCarried = false;
        ItemTook = null;
        // Return Hook back to original
        spear.ResetSprite();
    }

    /// <summary>
    /// Call from Animator Actions
    /// </summary>
    public void DestroyItemTook()
    {
        if(ItemTook != null)
        {
            // Return Transform back to original
            ItemTook.Interactable.ResetItem(ItemTook.ItemTransform);
        }
        isCarried = false;
        ItemTook = null;
        // Post Successed Event to Score Manager
        // No money earned
        LormeTo.EventDispatcherExtension.PostEvent(EventID.TakeGoldSuccess, new SuccessInfo(0));
    }

    /// <summary>
    /// HookingSpeedBuff (Auto)
    /// </summary>
    private void StrongerBuff()
    {
        // Each use adds 10 seconds, so buffs stack; an ongoing pull with an item speeds up to 8
        // straight away.
        StrongerTime += 10;
        if(State == HookSpearState.Pull && isCarried)
        {
            Speed = 8;
        }
    }

    /// <summary>
    /// Update per frame on RUNNING
    /// </summary>
    public void Tick()
    {
        // None lasts a single frame, handing over to ReadyToExecute after the reset.
        switch (State)
        {
            case HookSpearState.None:
                {
                    isCarried = false;
                    ItemTook = null;
                   
                    // Reset current speed is not being buffed
                    Speed = 20;
                    
                    // SPRITE RESET
                    spear.ResetSprite();

                    // PLAY ROTATION
                    DOTween.Play("HookRotate");

                    // HOOK RESET
                    spear.ResetCollider();

                    LormeTo.EventDispatcherExtension.PostEvent(EventID.Idle);
                    State = HookSpearState.ReadyToExecute;
                }
                break;
            // Extends Stretched (Auto)
            case HookSpearState.Execute:
                {
                    _HookSpear.Translate(Direction * Speed * Time.deltaTime, Space.World);
                }
                break;
            // Pulling Fast to Player (Auto)
            case HookSpearState.Pull:
                {
                    // Move to the original position
                    _HookSpear.localPosition = Vector3.MoveTowards(_HookSpear.localPosition,
                        OriginPosition, Speed * Time.deltaTime);

                    // Check is original position reached
                    if ((Vector2)_HookSpear.localPosition == OriginPosition)
                    {
                        // after pulling, continue
                        // take the gold!
                        if (isCarried == true)
                        {
                            // Success is reported only when the item has an Interactable; the
                            // state still goes back to None either way.
                            if (ItemTook.Interactable != null)
                            {
                                // Return Transform back to original
                                // but dont clear the value
                                ItemTook.Interactable.ResetItem(ItemTook.ItemTransform);

                                // Post to Animator for Finish Pulling Animation
                                ItemTook.Interactable.PullSuccess(ItemTook.Value);
                            }
                            
                            // stop hook animation
                            spear.ResetSprite();
                        }

                        State = HookSpearState.None;                      
                    }
                }
                break;
        }

        // For hooking
        if (StrongerTime > 0)
        {
            // Goes slightly below zero at the end; only a value above zero counts as buffed.
            StrongerTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Do math things to retrun _HookSpear back to origin position
    /// </summary>
    public void Hooking()
    {
        #region Speed and Item Location


        // Item Slow
        if (StrongerTime > 0)
        {
            #region Item Slow but there is Buff on it
            switch (CarriedType)
            {
                case MassType.Heavy:
                    {
                        Speed = 8; // NORMAL

                        // Case BBDiamond = 500
                        if (ItemTook.Value == 500)
                        {
                            // Default
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 1.2f);
                        }
                        // Normal
                        else
                        {
                            // Default
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 1.5f);
                        }

                    }
                    break;
                case MassType.Medium:
                    {
                        Speed = 8;  // NORMAL

                        // BBNormal = 10
                        if (ItemTook.Value == 10)
                        {
                            // Default
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 0.5f);
                        }
                        else
                        {
                            // Default
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 0.8f);

                        }
                    }
                    break;
                // Small object
                case MassType.Light:
                    {
                        Speed = 8;

                        // Case for Dynamite
                        if (ItemTook.Value == 2)
                        {
                            // Default for Dynamite
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 0.8f);
                        }
                        else
                        {
                            // Default
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 0.4f);

                        }

                    }
                    break;

            }
            #endregion
        }
        // Item Slow without Buff
        else
        {
            #region Item Slow without Buff
            switch (CarriedType)
            {
                case MassType.Heavy:
                    {
                        Speed = 1.5f;

                        // Exception for BBDiamond
                        if (ItemTook.Value == 500)
                        {
                            // Default
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 1.2f);
                        }
                        // Normal
                        else
                        {
                            // Default
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 1.5f);
                        }

                    }
                    break;
                case MassType.Medium:
                    {
                        Speed = 3.75f;

                        // BBNormal = 10
                        if (ItemTook.Value == 10)
                        {
                            // Default
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 0.5f);
                        }
                        else
                        {
                            // Default
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 0.8f);
                        }

                    }
                    break;
                // Small object
                case MassType.Light:
                    {
                        Speed = 6;

                        // For Dynamite trick code
                        if (ItemTook.Value == 2)
                        {
                            // Default for Dynamite
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 0.8f);
                        }
                        // For normal Light Item
                        else
                        {
                            // Default
                            ItemTook.ItemTransform.localPosition = Vector2.zero - new Vector2(0, 0.4f);

                        }

                    }
                    break;
            }
            #endregion

        }

        if (ItemTook != null)
        {
            // Call UI Puller to check isHaveItem
            LormeTo.EventDispatcherExtension.PostEvent(EventID.Pulling, new PullingInfo(ItemTook.Mass, ItemTook != null));

        }

        #endregion

        // Carried and Pull
        isCarried = true;
        State = HookSpearState.Pull;
    }

}
