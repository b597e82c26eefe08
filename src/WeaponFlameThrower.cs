/// <summary>
/// Flame weapon: the fire flag set through PrepareFire drives a particle system and audio on every
/// physics step while it is shown and has ammunition. Ammunition counts seconds of burn; it starts
/// at 10 and drops by the frame time, so a full tank lasts about ten seconds.
/// </summary>
public class WeaponFlameThrower : Weapon {
    private UnityEngine.GameObject flame;

    private UnityEngine.ParticleSystem flameps;

    private UnityEngine.AudioSource Audio;

    private bool fireopen;

    private float reload;

    private UnityEngine.GameObject hitobject;

    public override void Start() {
        base.Start();
        AmmunitionMax = 10f;
        Ammunition = AmmunitionMax;
        flame = Utils.FindChild(base.gameObject, "flame");
        flameps = flame.GetComponent<UnityEngine.ParticleSystem>();
        Audio = base.gameObject.GetComponent<UnityEngine.AudioSource>();
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
        reload += UnityEngine.Time.deltaTime;
        if (fireopen && status == WeaponShowMode.Showed) {
            if (Ammunition > 0f) {
                if (!flameps.isPlaying) {
                    flameps.Play();
                }
                Ammunition -= UnityEngine.Time.deltaTime;
                if (!Audio.isPlaying) {
                    Audio.Play();
                }
                if (hitobject != null) {
                    // The push is scaled by frame time, so one second of contact sums to forward
                    // pushes of 1000 units.
                    Utils.SomethingWasHit(hitobject, base.gameObject.transform.forward * 1000f * UnityEngine.Time.deltaTime, Utils.FindRoot(base.gameObject));
                }
            }
        } else {
            if (flameps.isPlaying) {
                flameps.Stop();
            }
            if (Audio.isPlaying) {
                Audio.Stop();
            }
        }
        // This is kept apart from the branch above because an empty tank must silence the flame
        // even while fire is still requested.
        if (Ammunition <= 0f) {
            if (flameps.isPlaying) {
                flameps.Stop();
            }
            if (Audio.isPlaying) {
                Audio.Stop();
            }
        }
        // Cleared on every step, so a target counts only while OnTriggerStay keeps reporting it;
        // trigger callbacks run after FixedUpdate, so each contact is used on the next step.
        hitobject = null;
    }

    public override void PrepareFire(bool open) {
        fireopen = open;
    }

    private void OnTriggerStay(UnityEngine.Collider collisionInfo) {
        hitobject = collisionInfo.gameObject;
    }
}
