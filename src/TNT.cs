/*
 * TNT that grows its circle collider to ExplosionRadius when hit and deactivates each
 * GoalItem-tagged object whose collider then triggers against it. ResetRadius restores the 0.9
 * default that the gizmo also draws.
 */
using UnityEngine;

public class TNT : UndergroundItem, IHitItem
{
    [SerializeField]
    private float ExplosionRadius;
    private CircleCollider2D ExplosionCollider;


    private void Start()
    {
        ExplosionCollider = gameObject.GetComponent<CircleCollider2D>();
    }

    public void ResetRadius()
    {
        ExplosionCollider.radius = 0.9f;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, 0.9f);
    }

    private void Explode()
    {
        ExplosionCollider.radius = ExplosionRadius; 
    }

    public HitInfo Hitted()
    {
        Explode();
        // Returns no HitInfo, unlike the other underground items.
        return null;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("GoalItem"))
        {
            collision.gameObject.SetActive(false);
        }
    }
}
