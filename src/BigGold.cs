/*
 * Static item that moves only when hit: Start loads the inspector values and records the original
 * parent. The gizmo radius, 1.5, equals the overlap radius Spawner uses for big items.
 */
using UnityEngine;
using Zenject;

public class BigGold : UndergroundItem, IHitItem
{
    [SerializeField] private MassType _Mass;
    [SerializeField] private int _Value;
    [SerializeField] private ItemType _Type;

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
        Gizmos.DrawWireSphere(transform.position, 1.5f);
    }

    public HitInfo Hitted()
    {
        return new HitInfo(transform, Mass, Value, Interactable, null, null);
    }
}
