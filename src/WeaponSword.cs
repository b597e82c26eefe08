/// <summary>
/// Melee weapon that swings its blade child while fire is held and pushes whatever it touches.
/// Collisions arrive through a NotifyCollision placed on the grandparent object, which records the
/// hit object and the contact point. The next FixedUpdate applies the hit, makes sparks at most
/// twice a second, then clears the hit.
/// </summary>
public class WeaponSword : Weapon {
    public UnityEngine.GameObject hitobject;

    private UnityEngine.GameObject chd;

    public bool fireopen;

    public float pos;

    private UnityEngine.BoxCollider sword_collider;

    public UnityEngine.Object sparks;

    private float timefromlastsparks;

    private float timefromlastsound;

    public UnityEngine.Vector3 lasttouch;

    public override void Start() {
        base.Start();
        // The blade is the child named sword; its own BoxCollider is ignored in collision
        // notifications.
        chd = Utils.FindChild(base.gameObject, "sword");
        sword_collider = chd.GetComponent<UnityEngine.BoxCollider>();
        UnityEngine.GameObject go = base.gameObject.transform.parent.transform.parent.gameObject;
        NotifyCollision notifyscript = go.AddComponent<NotifyCollision>();
        notifyscript.Who = this;
        // Loaded from a Resources asset named Sparks.
        sparks = UnityEngine.Resources.Load("Sparks");
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
        timefromlastsparks += UnityEngine.Time.deltaTime;
        statuschanged = false;
        // Counts down so that the swing sound plays at most every half second while fire is held.
        timefromlastsound -= UnityEngine.Time.deltaTime;
        if (!fireopen) {
            hitobject = null;
            return;
        }
        if (timefromlastsound <= 0f) {
            SoundManager.PlayCappedSFX(SoundManager.Load("axeswung"), "axeswung", 1f, 1f, base.gameObject.transform.root.position);
            timefromlastsound = 0.5f;
        }
        // pos runs over the half-cycle 0 to 3.14 at 20 per second, about six swings a second.
        // Cubing the sine keeps the blade near -22 degrees most of the time and flicks it to 113
        // at the peak.
        pos += 20f * UnityEngine.Time.deltaTime;
        if (pos > 3.14f) {
            pos -= 3.14f;
        }
        float t = UnityEngine.Mathf.Pow(UnityEngine.Mathf.Sin(pos), 3f);
        chd.transform.localRotation = UnityEngine.Quaternion.Euler(-22f + 135f * t, 0f, 0f);
        if (hitobject != null) {
            Utils.SomethingWasHit(hitobject, base.gameObject.transform.forward * 150f, Utils.FindRoot(base.gameObject));
            if (timefromlastsparks > 0.5f) {
                timefromlastsparks = 0f;
                Utils.MakeSparks(lasttouch, sparks);
            }
        }
        // Only contact enter sets hitobject, so each touch gives a single hit.
        hitobject = null;
    }

    public override void PrepareFire(bool open) {
        fireopen = open;
    }

    public override void OnCollisionEnterNotify(UnityEngine.Collision collisionInfo) {
        if (collisionInfo.collider == sword_collider) {
            return;
        }
        // The clash sound plays only while swinging with the weapon On, but the contact is
        // recorded either way.
        if (fireopen) {
            if (activemode == WeaponActiveMode.On) {
                SoundManager.PlayCappedSFX(SoundManager.Load("swordcollide"), "swordcollide", 1f, 1f, base.gameObject.transform.root.position);
            }
        }
        // Uses the other object's position when the collision carries no contact points.
        lasttouch = collisionInfo.contacts.Length != 0 ? collisionInfo.contacts[0].point : collisionInfo.transform.position;
        hitobject = collisionInfo.gameObject;
    }
}
