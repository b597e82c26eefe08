/// <summary>
/// Relays collision enter, stay and exit events from the object it sits on to the Weapon in Who,
/// and keeps the last touched object in hitted. The shield and sword add this component at Start
/// and set Who right away.
/// </summary>
public class NotifyCollision : UnityEngine.MonoBehaviour {
    public Weapon Who;
    public UnityEngine.GameObject hitted;

    private void Start() {
    }

    private void Update() {
    }

    private void OnCollisionStay(UnityEngine.Collision collisionInfo) {
        hitted = collisionInfo.gameObject;

        Who.OnCollisionStayNotify(collisionInfo);
    }
    private void OnCollisionEnter(UnityEngine.Collision collisionInfo) {
        hitted = collisionInfo.gameObject;

        Who.OnCollisionEnterNotify(collisionInfo);
    }
    private void OnCollisionExit(UnityEngine.Collision collisionInfo) {
        hitted = collisionInfo.gameObject;

        Who.OnCollisionExitNotify(collisionInfo);
    }
}
