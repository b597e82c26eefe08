/// <summary>
/// Shield that grows while fire is held and absorbs hit energy until its Integrity runs out, then
/// is blown apart. Start adds a NotifyCollision to the parent object, so collisions there reach
/// this shield.
/// </summary>
public class WeaponShield : Weapon {
    public UnityEngine.GameObject hitobject;

    public bool fireopen;

    public float pos = 1f;

    public float Integrity = 1000f;

    public override void Start() {
        base.Start();
        UnityEngine.GameObject go = base.gameObject.transform.parent.gameObject;
        NotifyCollision notifyscript = go.AddComponent<NotifyCollision>();
        notifyscript.Who = this;
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
        // Nothing changes while the shield is hidden or inactive, so it keeps its last scale.
        if (status != WeaponShowMode.Showed) {
            return;
        }
        if (activemode != WeaponActiveMode.On) {
            return;
        }
        if (fireopen) {
            // Scale grows by 20 per second from 1, so it reaches the cap of 2 after about 0.05
            // seconds; releasing fire snaps it back to 1.
            pos += 20f * UnityEngine.Time.deltaTime;
            if (pos > 2f) {
                pos = 2f;
            }
            base.transform.localScale = new UnityEngine.Vector3(pos, pos, pos);
        } else {
            pos = 1f;
            base.transform.localScale = new UnityEngine.Vector3(pos, pos, pos);
        }
        statuschanged = false;
        hitobject = null;
    }

    public override void OnHitWithEnergy(HitEnergy hitenergy) {
        // Once destroyed, further hits are ignored, so the explosion runs only once. For example,
        // 1000 integrity and hits of 300 destroy the shield on the fourth hit.
        if (Integrity <= 0f) {
            return;
        }
        Integrity -= hitenergy.Energy;
        if (Integrity <= 0f) {
            // Needs a top-level scene object named Exploder that carries an ExploderObject
            // component.
            UnityEngine.GameObject go = UnityEngine.GameObject.Find("/Exploder");
            ExploderObject theexploder = go.GetComponent<ExploderObject>();
            Utils.ExplodeObject(theexploder, base.gameObject);
            status = WeaponShowMode.Destroyed;
        }
    }

    public override void PrepareFire(bool open) {
        fireopen = open;
    }

    private void OnCollisionStay(UnityEngine.Collision collisionInfo) {
        hitobject = collisionInfo.gameObject;
    }

    public override void OnCollisionStayNotify(UnityEngine.Collision collisionInfo) {
        hitobject = collisionInfo.gameObject;
    }
}
