/*
 * Turns throttle and turn inputs into rigidbody forces each physics step, chasing a target forward
 * speed and yaw rate. Drive, sideslip drag and turning run only while a trigger contact has been
 * reported, which is taken as wheel contact; a separate torque rights the body when it is tipped
 * over near the ground. Each effect pushes with its full power until the remaining error is small,
 * then scales down in proportion.
 */
using UnityEngine;

public class MEEngine : MonoBehaviour
{
	public float maxspeed = 20;
	public float maxangular = 1;

	public float forward_wire;
	public float rotate_wire;

	public float power = 100;
	public float powerdrag = 300;


	Rigidbody TheBody;

	void Start() {
		TheBody = gameObject.GetComponent<Rigidbody>();
		// Center of mass placed at the body's local origin.
		TheBody.centerOfMass = new Vector3(0,0,0);
		this.terrain = GameObject.Find("/Terrain").GetComponent<Terrain>();
	}

	Vector3 powerappvec = new Vector3();
	Vector3 powerappang = new Vector3();

	public Vector3 rotatearound;
	public float rotateangle;
	public bool WheelsTouched;

	public float RiseForce = 200;

	Terrain terrain;

	public float A;
	public float D2;
	public float D3;
	public float D4;

	void FixedUpdate() {
		Vector3 up = transform.root.gameObject.transform.up;
		// Righting applies when up has tilted past 60 degrees (y below 0.5) and the body is less
		// than 8 units above the sampled terrain height.
		if (up.y < 0.5f ) {
			float height = terrain.SampleHeight(TheBody.position);
			float ownheight = TheBody.position.y - height;
			if (ownheight < 8) {
				Quaternion deltarotate = Quaternion.FromToRotation(up, new Vector3(0,1,0));
				float angle; Vector3 axis;
				deltarotate.ToAngleAxis(out angle, out axis);
				// ToAngleAxis yields degrees, converted here to radians; over 0..180 degrees the
				// sine is not negative, so the sign factor comes out +1 and the torque follows the
				// axis.
				angle /= 57.3f;
				rotatearound = axis;
				rotateangle = angle;
				A = angle;
				TheBody.AddTorque(axis * Mathf.Sign(Mathf.Sin(angle))*RiseForce);
				Debug.DrawLine(TheBody.position - axis * 30, TheBody.position+ axis * 30, Color.yellow);
				Debug.DrawRay(TheBody.position, up*40, Color.green);
			}
		}
		if (WheelsTouched) {
			float powerfactor = 1;
			Vector3 velocity = TheBody.velocity;
			velocity = transform.InverseTransformDirection(velocity);
			{  // forward drive force

				this.powerappvec.x = 0;
				this.powerappvec.y = 0;
				// Error between wanted and current local forward speed.
				this.powerappvec.z = this.forward_wire * maxspeed  - velocity.z;
                                
				float length = this.powerappvec.magnitude;
				// Example: power 100, mass 10 and a 0.02 s step give units = 100*0.02/14 ≈ 0.14,
				// so any error above 1 exceeds units and receives the full 100; errors of 1 or
				// less get no force.
				if (length > 1f) {
					Vector3 norm = this.powerappvec.normalized;

					float appliedpower = power*powerfactor;
					float units = appliedpower*Time.deltaTime/(TheBody.mass*1.4f);
					if (units != 0) {
						float factor = length / units;
						if (factor > 1.0f) {
							factor = 1.0f;
						}
						Vector3 appliedvector = norm * (appliedpower) * factor;
						TheBody.AddRelativeForce(appliedvector);
					}
				}
			}

			{  // variable drag force
				this.powerappvec.x = -velocity.x;
				this.powerappvec.y = 0;
				this.powerappvec.z = 0;

				float length = this.powerappvec.magnitude;
				if (length >= 0.1f ) {
					float a1 = 0;
					float b1 = 0;
					float c1 = 0;

					Vector3 u = new Vector3(1, b1 - a1, 0);
					Vector3 v = new Vector3(0, c1 - a1, 1);

					// With a1, b1 and c1 all zero, u and v span the horizontal plane and n is
					// world up, so the sideslip push stays horizontal.
					Vector3 n = - Vector3.Cross(u, v).normalized;
					
					Vector3 dir = TheBody.transform.TransformDirection(this.powerappvec);
					
					Vector3 projected = ProjectVectorOnPlane(n, dir);

					powerappvec = projected;
					length = powerappvec.magnitude;
                                        if (length > 0.1f) {
						Vector3 norm = this.powerappvec.normalized;
						
						float appliedpower = powerdrag*powerfactor;
						float units = appliedpower*Time.deltaTime/(TheBody.mass*1.4f);
						if (units != 0) {
							float factor = length / units;
							if (factor > 1.0f) {
								factor = 1.0f;
							}
							Vector3 appliedvector = norm * (appliedpower) * factor;
							TheBody.AddForce(appliedvector);
						}
					}
				}
			}

			{  // rotate drive
				Vector3 angular = TheBody.angularVelocity;
				angular = transform.InverseTransformDirection(angular);
				
				// The wanted yaw rate flips sign while reversing, so the body turns the opposite
				// way when driving backward.
				float expectedangular = rotate_wire * maxangular * (forward_wire >= 0 ? 1 : -1);
				float diffangular = expectedangular - angular.y;
				
				float geffans = Mathf.Abs(diffangular);
				// A, D2, D3 and D4 expose intermediate values of these computations.
				D2 = geffans;
				D3 = 0;
				D4 = 0;
				if (geffans > 0) {
					float sign = diffangular >= 0 ? 1 : -1;
					float appliedpower = power*powerfactor;
					float units = appliedpower*Time.deltaTime/(TheBody.mass*1.4f); 
					D3 = units;
					if (units != 0) {
						float factor = geffans / units;
						if (factor > 1.0f) {
							factor = 1.0f;
						}
						float fans = sign * (appliedpower) * factor;
						D4 = fans;
						powerappang.y = fans;
						TheBody.AddRelativeTorque(powerappang);
					}
				}
			}
		}
		// Cleared each step; OnTriggerStay must report again before the next step applies drive.
		WheelsTouched=false;
	}

	public static Vector3 ProjectVectorOnPlane(Vector3 planeNormal, Vector3 vector)
	{
		// Removes the component along planeNormal, which must be unit length for an exact
		// projection.
		return vector - (Vector3.Dot( vector, planeNormal ) * planeNormal);
	}

	void OnTriggerStay (Collider otherCollider)
	{
		WheelsTouched = true;
	}
}
