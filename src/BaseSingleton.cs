/*
 * Keeps the first awakened T as the static Instance, and any later duplicate destroys its own game
 * object.
 */
using UnityEngine;

/// <summary>
/// NATURAL Singleton Only
/// </summary>
public class BaseSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this as T;
            OnAwake();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
    /// <summary>
    /// Runs only on the instance that was kept as Instance.
    /// </summary>
    public virtual void OnAwake() { }
}
