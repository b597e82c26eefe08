/*
 * An armor layer that never loses shield. A hit at its Level goes on unchanged to the next level
 * on the same object, unless the struck collider is tagged shield, where the hit stops.
 */
using UnityEngine;

public class UnbeatableArmor : MonoBehaviour
{
    public int Level = 0;
    void Start()
    {

    }

    void Update()
    {

    }

    void OnHitWithEnergy(HitEnergy hitenergy)
    {
        if (hitenergy.Level != Level) return;

        bool hitnext = true;

        
        Collider coll = hitenergy.TheCollider;

        if (coll != null)
        {
            if (coll.gameObject != null)
            {
                if (coll.tag == "shield")
                {
                    hitnext = false;
                }

            }
        }

        if (hitnext)
        {

            // TheCollider is not copied, so deeper layers see it as null.
            HitEnergy he = new HitEnergy();
            he.Originator = hitenergy.Originator;
            he.Direction = hitenergy.Direction;
            he.Energy = hitenergy.Energy;
            he.Level = hitenergy.Level + 1;

            gameObject.SendMessage("OnHitWithEnergy", he, SendMessageOptions.DontRequireReceiver);

        }

    }

}
