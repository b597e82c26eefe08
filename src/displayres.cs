/// <summary>
/// Shows the current screen size, such as 1920x1080, in this object's GUIText, updated every frame.
/// </summary>
public class displayres : UnityEngine.MonoBehaviour {
    private UnityEngine.GUIText gt;

    private void Start() {
        gt = base.gameObject.GetComponent<UnityEngine.GUIText>();
    }

    private void Update() {
        gt.text = string.Empty + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height;
    }
}
