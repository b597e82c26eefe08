/*
 * Drives a thrown ball that tumbles around a random axis and destroys itself after ten seconds. On
 * its first contact with a solid collider outside its thrower's hierarchy, it shows an explosion
 * puff, reports a hit with a strong upward push to the struck root object, and destroys itself.
 */
using System;
using UnityEngine;

public class BallOfFire : MonoBehaviour
{
    float time = 0.0f;
    public GameObject Originator = null;
    Vector3 rotatearound;
    bool hit = false;
    public UnityEngine.Object ShowExp;

    void Start()
    {
        System.Random r = new System.Random();
        // NextDouble gives values in [0,1), so the axis always points into the positive octant.
        rotatearound = new Vector3((float)r.NextDouble(), (float)r.NextDouble(), (float)r.NextDouble()).normalized;

        if (ShowExp == null)
        {
            ShowExp = Resources.Load(Defines.Explosion);
        }

    }

    void Update()
    {
        time += Time.deltaTime;

        
        gameObject.transform.RotateAround(rotatearound, Time.deltaTime * 4.0f);

        if (time > 10.0f)
        {
            GameObject.Destroy(gameObject);
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // Contacts with the thrower, with other triggers, or after a first hit are ignored. The
        // flag stops several triggers in one frame, since Destroy only takes effect at the end of
        // the frame.
        if (other.transform.root.gameObject == Originator) return;
        if (other.isTrigger) return;
        if (hit) return;
        hit = true;

        Utils.MakeExplosionPuff(gameObject.transform.position, ShowExp);


        Utils.SomethingWasHit(other.gameObject.transform.root.gameObject, new Vector3(0.0f, 3000.0f, 0.0f), Originator);
        GameObject.Destroy(gameObject);
    }
}
