/*
 * A close-range weapon. While firing, it pumps its child named wrecker back and forth along local
 * Z and loops its audio. The object reported by the latest collision enter receives a hit with a
 * forward push of 100, credited to this weapon's root. Collisions arrive through a NotifyCollision
 * component that Start adds to the grandparent and points at this weapon.
 */
using UnityEngine;

public class WeaponWrecker : Weapon 
{
    GameObject hitobject = null; // hitting an object
    GameObject chd;
    bool fireopen = false;
    float pos = 0.0f;
    public Vector3 lasttouch = new Vector3();
    AudioSource Audio;
    float xoff = 0.0f;
    float yoff = 0.0f;
    BoxCollider wreck_collider;

    public override void Start()
    {
        base.Start();
        chd = Utils.FindChild(gameObject, "wrecker");
        wreck_collider = chd.GetComponent<BoxCollider>();

        //attach notifier
        GameObject root = this.gameObject.transform.parent.transform.parent.gameObject;
        NotifyCollision not = root.AddComponent("NotifyCollision") as NotifyCollision;
        not.Who = this;
        
        Audio = gameObject.GetComponent<AudioSource>();

        xoff = chd.transform.localPosition.x;
        yoff = chd.transform.localPosition.y;
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();

        statuschanged = false;
        if (fireopen)
        {
            if (!Audio.isPlaying)
                Audio.Play();


            pos += Time.deltaTime;
            // p = 1 - cos(2*pi*10*pos) swings between 0 and 2 ten times per second of firing; pos
            // is kept, so the stroke resumes where it stopped.
            float p = (-Mathf.Cos((10.0f * pos) * 6.28f) + 1.0f);

            chd.transform.localPosition = new Vector3(xoff, yoff, p);

            if (hitobject != null)
            {
                Utils.SomethingWasHit(hitobject, gameObject.transform.forward * 100.0f, Utils.FindRoot(gameObject));
            }
        }
        else
        {
            if (Audio.isPlaying)
                Audio.Stop();

        }
        // Cleared every step, so each collision enter deals one hit at most.
        hitobject = null;
    }

    public override void PrepareFire(bool open)
    {
        fireopen = open;
    }

    public override void OnCollisionEnterNotify(Collision collisionInfo)
    {
        // Contacts with the wrecker's own box are ignored.
        if (collisionInfo.collider == wreck_collider) return;

        // Falls back to the other object's position when the collision has no contact points.
        lasttouch = collisionInfo.contacts.Length > 0 ? collisionInfo.contacts[0].point : collisionInfo.transform.position;
        hitobject = collisionInfo.gameObject;
    }

}
