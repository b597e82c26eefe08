/*
 * Steers a vehicle straight toward one point on the horizontal x-z plane and reports turn and
 * throttle in Controls. Setting Destination captures the starting offset; each Calculate call then
 * updates Controls until the vehicle has passed the point or come within 5 units, which sets
 * Arrived and clears Set.
 */
using UnityEngine;


public class MECarNavigation {

	Vector2 mDestination = new Vector2();

	public Vector2 Destination {
		get {
			return this.mDestination;
		}
		set {
			// Re-assigning the same point while still active is ignored, so per-tick assignment
			// keeps OrigVec and the turn damping intact.
			if (Set) {
				if (mDestination == value) {
					return;
				}
			}
			Set=true;
			Arrived=false;
			mDestination = value;
			OrigVec = mDestination - Utils.To2D(gameObject.transform.position);
			setcross = 1f;
		}
	}

	float setcross = 1;

	public Vector2 Controls = new Vector2();

	public bool IsIntermediate;

	public GameObject gameObject;


	float prevangcross;
	float timecross;

        public Vector2 OrigVec;
        public bool Arrived;

        public bool Set;

        public void Calculate() {		
                if (!Set) {
                        return;
                }
		Vector3 mytr = gameObject.transform.position;
		Vector2 myposition = new Vector2(mytr.x, mytr.z);
		Vector3 tempmyforwardV3 = (gameObject.transform.forward).normalized;	
		Vector2 myforward = new Vector2(tempmyforwardV3.x, tempmyforwardV3.z);
		myforward = myforward.normalized;
		
		Vector2 kp = this.Destination - myposition; 
		Vector2 wp = kp.normalized;
		
		float distance = kp.magnitude;
		
		float myangle = Mathf.Atan2(myforward.y, myforward.x);
		float targetangle = Mathf.Atan2(wp.y, wp.x);
		float diffangle = myangle - targetangle;
		// Wraps the heading error into [-π, π] so the turn always takes the short way.
		if (diffangle > Mathf.PI) diffangle -= 2f * Mathf.PI;
		if (diffangle < -Mathf.PI) diffangle += 2f * Mathf.PI;
		
		float cross = Mathf.Sin(diffangle);
		// Throttle falls with heading error: 60 degrees off gives cos 0.5, squared to 0.25; 90
		// degrees or more gives 0.
		float engage = Mathf.Cos(diffangle);
		if (engage < 0) {
			engage = 0f;
		}
		engage = engage*engage;
		
		// Outside a 3 degree dead zone the turn is full strength, halved on each left-right
		// overshoot and restored after 2 s.
		if (Mathf.Abs(diffangle) > 3f / 57.3f) { // 3 degrees
			if (Time.time - timecross > 2f) {
				setcross = 1f;
				timecross = Time.time;
			}
			if (prevangcross*cross<0) {
				setcross *= 0.5f;
				timecross = Time.time;
			}
			Controls.x = Mathf.Sign(cross)*setcross;
		}
		else {
			Controls.x = 0f;
			setcross = 1f;
		}
		prevangcross = cross;
		Controls.y = engage;
		Vector2 xposition0 = mDestination - Utils.To2D(gameObject.transform.position);
		float xdotdiff = Vector2.Dot(xposition0, OrigVec);
		// Arrival also counts when the offset to the point now points against the original offset,
		// meaning the vehicle has crossed past it.
		if (xdotdiff <= 0 || distance < 5) {
			Controls = new Vector2();
			Arrived=true;
			Set = false;
		}
	}

}
