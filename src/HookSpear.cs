/*
 * Handles the hook tip's contacts. Normally the first contact turns the collider off and reports
 * either a hit, carrying the result of the item's Hitted call, or a miss. After a UseSteelClaw
 * event the tip shows the claw sprite and clears rock-tagged objects it touches until it meets
 * something else, which then ends claw mode.
 */
using LormeTo;
using UnityEngine;

public class HookSpear : MonoBehaviour
{
    System.Action<object> UseSteelClawAction;
    const string ROCK = "Rock";
    public Sprite HittedSprite;
    public Sprite IdleSprite;
    public Sprite SteelClaw;
    SpriteRenderer render;
    CircleCollider2D Collider;

    /// <summary>
    /// Stays true through any number of rock contacts, because the rock branch returns before the
    /// reset at the end.
    /// </summary>
    bool isUseSteelClaw;
    void Start()
    {
        UseSteelClawAction = (param) =>
        {
            UseSteelClaw();
        };
        render = GetComponent<SpriteRenderer>();
        Collider = GetComponent<CircleCollider2D>();
        this.RegisterListener(EventID.UseSteelClaw, UseSteelClawAction);
    }
    void UseSteelClaw()
    {
        render.sprite = SteelClaw;
        isUseSteelClaw = true;
    }
    public void ResetSprite()
    {
        render.sprite = IdleSprite;
    }
    public void ResetCollider()
    {
        Collider.enabled = true;
    }
    public void TurnOffCollider()
    {
        Collider.enabled = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!isUseSteelClaw)
        {
            Collider.enabled = false;
            IHitItem item = collision.GetComponent<IHitItem>();
            if (item != null)
            {
                render.sprite = HittedSprite;
                this.PostEvent(EventID.HitItem, item.Hitted());
            }
            else
            {
                this.PostEvent(EventID.MissedHook);
            }
        }
        else // Sử dụng Steel Claw 
        {
            if (collision.CompareTag(ROCK))
            {
                // The collider stays on here, so further rocks can be cleared. DecreaseItem keeps
                // the round's item count in step.
                collision.gameObject.SetActive(false);
                this.PostEvent(EventID.DecreaseItem);
                return;
            }
            else
            {
                IHitItem item = collision.GetComponent<IHitItem>();
                if (item != null)
                {
                    Collider.enabled = false;
                    render.sprite = HittedSprite;
                    this.PostEvent(EventID.HitItem, item.Hitted());
                }
                else
                {
                    Collider.enabled = false;
                    render.sprite = IdleSprite;
                    this.PostEvent(EventID.MissedHook);
                }
            }
            isUseSteelClaw = false;
        }
    }
}
