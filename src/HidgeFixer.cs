/*
 * Holds a hinge at a target angle. At start it turns on the joint spring, turns off the motor and
 * zeroes the body's centre of mass. Then, about every 0.1 seconds of physics time, it reapplies a
 * spring with strength 1000 and damper 100 aimed at position.
 */
using UnityEngine;

public class HidgeFixer : MonoBehaviour
{
    float time = 0.0f;
    public HingeJoint joint = null;
    public float position = 0.0f;

    void Start()
    {
        if (joint == null)
            joint = GetComponent<HingeJoint>();

        joint.useSpring = true;
        joint.useMotor = false;

        gameObject.rigidbody.centerOfMass = new Vector3(0,0,0);
                
    }


    void FixedUpdate()
    {
        time += Time.deltaTime;
        if (time < 0.1f) return;

        JointSpring sp = new JointSpring();
        sp.damper = 100.0f;
        sp.spring = 1000.0f;
        sp.targetPosition = position;

        joint.spring = sp;        

        time = 0.0f;
    }
}
