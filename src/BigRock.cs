/*
 * Big rock a hook can catch. Start copies the inspector mass, value and type into the base fields
 * and creates an interactable that records the starting parent. Hitted reports transform, mass,
 * value and interactable.
 */
using UnityEngine;
using Zenject;

public class BigRock : UndergroundItem, IHitItem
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
        // Editor-only circle of radius 1.5 showing the rock's footprint when it is selected.
        Gizmos.DrawWireSphere(transform.position, 1.5f);
    }


    public HitInfo Hitted()
    {
        return new HitInfo(transform, Mass, Value, Interactable);
    }
}
