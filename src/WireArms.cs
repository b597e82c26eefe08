/// <summary>
/// Each physics step, copies two pose vectors into six arm hinges: x goes to the shoulder, y to the
/// upper arm and z to the lower arm, while w is never read. Writing right or left is enough to move
/// an arm; the hinges follow on the next step.
/// </summary>
public class WireArms : UnityEngine.MonoBehaviour {
    private HidgeFixer right_shoulder;

    private HidgeFixer left_shoulder;

    private HidgeFixer right_shoulder_arm_upper;

    private HidgeFixer left_shoulder_arm_upper;

    private HidgeFixer right_shoulder_arm_lower;

    private HidgeFixer left_shoulder_arm_lower;

    public UnityEngine.Vector4 right = default(UnityEngine.Vector4);

    public UnityEngine.Vector4 left = default(UnityEngine.Vector4);

    private void Start() {
        right_shoulder = Utils.FindChild(base.gameObject, "right_shoulder").GetComponent<HidgeFixer>();
        left_shoulder = Utils.FindChild(base.gameObject, "left_shoulder").GetComponent<HidgeFixer>();
        right_shoulder_arm_upper = Utils.FindChild(base.gameObject, "right_shoulder/arm_upper_r").GetComponent<HidgeFixer>();
        left_shoulder_arm_upper = Utils.FindChild(base.gameObject, "left_shoulder/arm_upper_l").GetComponent<HidgeFixer>();
        // Lower-arm hinges sit under the upper arm, so these paths name the full chain from the
        // shoulder.
        right_shoulder_arm_lower = Utils.FindChild(base.gameObject, "right_shoulder/arm_upper_r/arm_lower_r").GetComponent<HidgeFixer>();
        left_shoulder_arm_lower = Utils.FindChild(base.gameObject, "left_shoulder/arm_upper_l/arm_lower_l").GetComponent<HidgeFixer>();
    }

    private void FixedUpdate() {
        right_shoulder.position = right.x;
        left_shoulder.position = left.x;
        right_shoulder_arm_upper.position = right.y;
        left_shoulder_arm_upper.position = left.y;
        right_shoulder_arm_lower.position = right.z;
        left_shoulder_arm_lower.position = left.z;
    }
}
