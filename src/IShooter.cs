/*
 * Base component for shooters, with do-nothing defaults that BallShooter overrides for distance,
 * the fire flag and the target.
 */
using UnityEngine;

public class IShooter : MonoBehaviour
{
    public virtual float GetPreferedDistance()
    {
        return 0.0f;
    }

    public virtual void ShouldTryFire(bool fire)
    {
    }

    public virtual void SetTarget(GameObject target)
    {
    }

}
