/// <summary>
/// Adds this wheel collider's name to the root Engine's CollidersWheelsTouch list while its trigger
/// overlaps anything that is not part of its own hierarchy.
/// </summary>
public class TrackCollider : UnityEngine.MonoBehaviour {
    private Engine engine;

    private void Start() {
        engine = Utils.FindRoot(base.gameObject).GetComponent<Engine>();
    }

    private void Update() {
    }

    private void OnTriggerStay(UnityEngine.Collider otherCollider) {
        string thiscolliderwheelname = base.gameObject.name;
        System.Collections.Generic.List<string> CollidersWheelsTouch = engine.CollidersWheelsTouch;
        // Each name is added at most once, so colliders that share a name produce a single entry.
        if (CollidersWheelsTouch.Contains(thiscolliderwheelname)) {
            return;
        }
        if (otherCollider.gameObject.transform.root.gameObject == base.gameObject.transform.root.gameObject) {
            return;
        }
        CollidersWheelsTouch.Add(thiscolliderwheelname);
    }
}
