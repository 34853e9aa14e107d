/*
 * Flies a projectile along a set direction each frame. On touching a goal item or rock it plays
 * the explosion sound, but it only stops, hides itself and calls DestroyItemTook when that target
 * sits under a Player.
 */
using UnityEngine;
using Zenject;

public class Explosion : MonoBehaviour
{
    [Inject]
    AudioManager _AudioSystem;
    [SerializeField]
    float ThrowSpeed;
    Vector2 _Direction;
    bool StartRun;
    const string GOAL_ITEM = "GoalItem";
    const string ROCK = "Rock";
    void Update()
    {
        if (StartRun)
        {
            transform.Translate(_Direction * ThrowSpeed * Time.deltaTime);
        }
    }
    public void SetDirectionToMove(Vector2 Direction)
    {
        _Direction = Direction;
        StartRun = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The sound plays for any tagged hit, even one with no Player parent.
        if (collision.CompareTag(GOAL_ITEM) || collision.CompareTag(ROCK))
        {
            _AudioSystem.PlaySFX(AudioName.ExplosionSFX);
            Player player = collision.GetComponentInParent<Player>();
            if (player != null)
            {
                StartRun = false;
                this.gameObject.SetActive(false);
                player.DestroyItemTook();
            }
        }
    }
}
