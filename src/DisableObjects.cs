/// <summary>
/// Hides every renderer under theObject while something is inside this object's trigger, and shows
/// them again when it leaves. Renderers are collected once at Start, so renderers added later are
/// not affected.
/// </summary>
public class DisableObjects : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject theObject;

    private UnityEngine.Renderer[] renders;

    private void Start() {
        System.Array tmparray = theObject.transform.GetComponentsInChildren(typeof(UnityEngine.Renderer));
        renders = new UnityEngine.Renderer[tmparray.Length];
        for (int i = 0; i < tmparray.Length; i++) {
            renders[i] = tmparray.GetValue(i) as UnityEngine.Renderer;
        }
        if (renders == null) {
            renders = new UnityEngine.Renderer[0];
        }
    }

    /// <summary>
    /// The parameterless callback still receives trigger events, but it does not check which
    /// collider entered; every enter or exit switches all renderers.
    /// </summary>
    private void OnTriggerEnter() {
        for (int k = 0; k < renders.Length; k++) {
            renders[k].enabled = false;
        }
    }

    private void OnTriggerExit() {
        for (int k = 0; k < renders.Length; k++) {
            renders[k].enabled = true;
        }
    }
}
