/// <summary>
/// Keeps a blob shadow at a fixed height above its parent, facing straight down and turned with the
/// parent's heading.
/// </summary>
public class BlobShadowController : UnityEngine.MonoBehaviour {
    private void Update() {
        base.transform.position = base.transform.parent.position + (UnityEngine.Vector3.up * 8.246965f);
        base.transform.rotation = UnityEngine.Quaternion.LookRotation(-UnityEngine.Vector3.up, base.transform.parent.forward);
    }
}
