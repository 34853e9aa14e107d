/*
 * Small rock. Start turns its inspector settings into base mass, value and type, plus an
 * interactable tied to the starting parent; Hitted reports them.
 */
using UnityEngine;

public class SmallRock : UndergroundItem, IHitItem
{
    [SerializeField]
    private MassType _Mass;
    [SerializeField]
    private int _Value;
    [SerializeField]
    private ItemType _Type;

    private void Start()
    {
        InitValue();
        Interactable = new ItemInteractable();
        Interactable.SetOriginParent(transform.parent);
    }

    private void InitValue()
    {

        Mass = _Mass;
        Value = _Value;
        Type = _Type;

    }

    private void OnDrawGizmosSelected()
    {
        // Editor gizmo, shown only while selected, with a radius of 0.35.
        Gizmos.DrawWireSphere(transform.position, 0.35f);
    }

    public HitInfo Hitted()
    {
        return new HitInfo(transform, Mass, Value, Interactable);
    }
}
