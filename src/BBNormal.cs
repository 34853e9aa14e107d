/*
 * Moves a creature along an endless 15-second linear loop from its spawn point to the left screen
 * edge, the right edge and back, and flips its sprite by waypoint index. Start copies the
 * inspector values into the base item, caches the edges and tags the tween with the instance ID.
 * Hitted pauses that tween, ResumeRun plays it, and ResetState kills and rebuilds it for a reused
 * object. IsReady tells callers whether Start has already run.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Zenject;

public class BBNormal : UndergroundItem, IHitItem
{
    [SerializeField] private MassType _Mass;
    [SerializeField] private int _Value;
    [SerializeField] private ItemType _Type;
    private Vector3 LeftWaypoint;
    private Vector3 RightWaypoint;
    private List<Vector3> path;
    private SpriteRenderer render;
    private bool isReady;
    public bool IsReady => isReady;
    private Vector3 LeftLimit;
    private Vector3 RightLimit;

    private void Start()
    {
        InitValue();
        Interactable = new ItemInteractable();
        Interactable.SetOriginParent(transform.parent);
        render = GetComponent<SpriteRenderer>();
        path = new List<Vector3>();
        // Only the x of each viewport corner is used, so the path spans the full screen width at
        // the creature's height.
        LeftLimit = Camera.main.ViewportToWorldPoint(Vector3.zero);
        RightLimit = Camera.main.ViewportToWorldPoint(Vector3.right);
        LeftWaypoint = new Vector3(LeftLimit.x, transform.position.y, 0);
        RightWaypoint = new Vector3(RightLimit.x, transform.position.y, 0);
        path.Add(LeftWaypoint);
        path.Add(RightWaypoint);
        path.Add(transform.position);
        transform.DOPath(path.ToArray(), 15, PathType.Linear, PathMode.Full3D, 10, null)
                    .SetEase(Ease.Linear)
                    .SetLoops(-1)
                    .SetId(gameObject.GetInstanceID())
                    .OnWaypointChange(WaypointCallback);
        isReady = true;
    }

    private void InitValue()
    {
        Mass = _Mass;
        Value = _Value;
        Type = _Type;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, 0.3f);
    }

    public void ResetState()
    {
        path.Clear();

        // Killing by ID before rebuilding keeps one tween per object. The path starts again from
        // wherever the pool placed the object.
        DOTween.Kill(gameObject.GetInstanceID());
        LeftWaypoint = new Vector3(LeftLimit.x, transform.position.y, 0);
        RightWaypoint = new Vector3(RightLimit.x, transform.position.y, 0);
        path.Add(LeftWaypoint);
        path.Add(RightWaypoint);
        path.Add(transform.position);
        transform.DOPath(path.ToArray(), 15, PathType.Linear, PathMode.Full3D, 10, null)
                    .SetEase(Ease.Linear)
                    .SetLoops(-1)
                    .SetId(gameObject.GetInstanceID())
                    .OnWaypointChange(WaypointCallback);
    }

    public HitInfo Hitted()
    {
        // Unlike BBDiamond, the HitInfo carries this object in the fifth slot and null in the
        // sixth.
        DOTween.Pause(gameObject.GetInstanceID());
        return new HitInfo(transform, Mass, Value, Interactable, this, null);
    }

    public void ResumeRun()
    {
        DOTween.Play(gameObject.GetInstanceID());
    }

    private void WaypointCallback(int waypointIndex)
    {
        if (waypointIndex == 0)
        {
            render.flipX = true;
        }
        else if (waypointIndex == 1)
        {
            render.flipX = false;
        }
        else
        {
            render.flipX = true;
        }
    }

}
