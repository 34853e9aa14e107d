/*
 * Calling BoomAndDone hides the effect's game object, which ends the effect.
 */
using UnityEngine;

public class ExplosionEffect : MonoBehaviour
{
    public void BoomAndDone()
    {
        this.gameObject.SetActive(false);
    }
}
