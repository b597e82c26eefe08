/*
 * Drives two track texture scrollers. At start it finds the child rot components named tracks_l
 * and tracks_r and the Engine on this object. Each frame it sets each track's Speed to a tenth of
 * the engine's DeltaL or DeltaR.
 */
using UnityEngine;

public class Engine2TracksEffect : MonoBehaviour
{
    rot LRot = null;
    rot RRot = null;

    Engine TheEngine = null;

    void Start()
    {
        rot[] rots = gameObject.GetComponentsInChildren<rot>();
        for (int i = 0; i < rots.Length; i++)
        {
            // If several children share a name, the last one found is kept.
            if (rots[i].gameObject.name == "tracks_l")
                LRot = rots[i];
            if (rots[i].gameObject.name == "tracks_r")
                RRot = rots[i];

        }

        TheEngine = gameObject.GetComponent<Engine>();
    }

    void Update()
    {
        LRot.Speed = TheEngine.DeltaL * 0.1f;
        RRot.Speed = TheEngine.DeltaR * 0.1f;


    }
}
