using UnityEngine;

public class AnimationSystem : IAnimationSystem
{
    /// <summary>
    /// Cache the animator after 
    /// player in game is ready
    /// </summary>
    Animator animator;

    // Use for syncing the hash of string
    // to lessen the cost and memory usages
    int PULLING = Animator.StringToHash("Pulling");
    /// <summary>
    /// Hashed once per instance so each trigger call avoids hashing the string again.
    /// </summary>
    int USE_ITEM = Animator.StringToHash("UseItem");
    int THROW_ITEM = Animator.StringToHash("ThrowItem");
    int HOOK = Animator.StringToHash("Hook");
    int RESET = Animator.StringToHash("Reset");

    /// <summary>
    /// Every call here needs Init to have run first, otherwise animator is null.
    /// </summary>
    public void Idle()
    {
        animator.SetBool(PULLING, false);
    }

    /// <summary>
    /// Cache data from player
    /// </summary>
    /// <param name="_animator">Animator to control animation</param>
    public void Init(Animator _animator)
    {
        animator = _animator;
    }

    public void ResetAnimation()
    {
        animator.SetTrigger(RESET);
    }

    public void Hook()
    {
        animator.SetTrigger(HOOK);
    }

    public void Pull()
    {
        animator.SetBool(PULLING, true);
    }

    public void UseItem()
    {
        animator.SetTrigger(USE_ITEM);
    }
    public void ThrowExplosion()
    {
        animator.SetTrigger(THROW_ITEM);
    }
}
