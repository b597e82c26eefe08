/*
 * Holds the Resources path of the default explosion prefab that DeathWithExplosion loads.
 */
using UnityEngine;

public class Defines
{
    static public string Explosion = "PyroclasticPuff";
}
