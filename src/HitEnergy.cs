/*
 * Carries one energy hit between components: its originator, the struck collider, its direction,
 * its amount, and the armor Level it is addressed to.
 */
using UnityEngine;

public class HitEnergy
{
    public GameObject Originator;
    public Collider TheCollider;
    public Vector3 Direction;
    public float Energy;
    public int Level;
}
