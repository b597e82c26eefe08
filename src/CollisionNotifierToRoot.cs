/*
 * Forwards each energy hit received on this child object to the root of its hierarchy, where armor
 * components handle it.
 */
using UnityEngine;

public class CollisionNotifierToRoot: MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnHitWithEnergy(HitEnergy hitenergy)
    {
        gameObject.transform.root.SendMessage("OnHitWithEnergy", hitenergy, SendMessageOptions.DontRequireReceiver);
    }

}
