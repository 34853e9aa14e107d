/*
 * Sends a creature from its spawn point to the left screen edge, across to the right edge and back
 * again, in an endless loop, flipping its sprite at waypoints, and lets a hit pause it. Start
 * copies the inspector values, caches the screen edges and starts the tween under the object's
 * instance ID. Hitted, ResumeRun and ResetState all reach that one tween through the ID. IsReady
 * turns true only once Start has built the path.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Zenject;

public class BBDiamond : UndergroundItem, IHitItem
{
    [SerializeField] private MassType _Mass;
    [SerializeField] private int _Value;
    [SerializeField] private ItemType _Type;
    private Vector3 LeftWaypoint;
    private Vector3 RightWaypoint;
    private List<Vector3> path;
    private SpriteRenderer render;
    private bool isReady = false;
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
        // Viewport x 0 and 1 are the left and right screen edges. Only their x is kept, so both
        // waypoints sit at the creature's own height.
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

        // Start runs once per object, so a pooled reuse needs this step. The old tween is killed
        // first so that two tweens never share the ID, then the path is rebuilt from the new
        // position with the cached edges.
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
        // Pauses instead of killing, so ResumeRun continues the lap from where it stopped.
        DOTween.Pause(gameObject.GetInstanceID());
        return new HitInfo(transform, Mass, Value, Interactable, null, this);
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
