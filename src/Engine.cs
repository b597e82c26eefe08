/*
 * Drives the vehicle's rigidbody each physics step toward a forward speed and yaw rate set by
 * forward_wire and rotate_wire, and damps sideways slide. These forces apply only while
 * CollidersWheelsTouch has entries, and the list is emptied at the end of every FixedUpdate, so
 * contacts must be reported again before each step. A fixed torque rights the vehicle when it has
 * tipped over near the terrain. Two side points are resampled at least 0.1 s apart to give DeltaL
 * and DeltaR.
 */
using UnityEngine;
using System.Collections.Generic;

public class Engine : MonoBehaviour {

	private Vector3 LeftTrackOff = new Vector3 (-5f, 0f, 5f);
	private Vector3 RightTrackOff = new Vector3 (5f, 0f, 5f);

	private float TrackTimePeek;

	private Vector3 LeftTrackPos, RightTrackPos;

	private Vector3 PeekPos(Vector3 delta){

		Transform t = TheTank.transform;

		Vector3 peek_pos = t.position;

		peek_pos += t.right * delta.x;
		peek_pos += t.up * delta.y;
		peek_pos += t.forward * delta.z;

		return peek_pos;
	}

	/// <summary>
	/// Divides a displacement by the sample time, where zero becomes 0.001 and anything above 0.1
	/// becomes 0.1. CalculateTrackSpeeds calls it only after 0.1 s have built up, so the divisor
	/// there is 0.1 and a 0.5 unit move gives 5.
	/// </summary>
	private Vector3 PeekSpeed(Vector3 prev, Vector3 now){

		float time_peek = TrackTimePeek;

		if (time_peek == 0f) {
			time_peek = 0.001f;
		}

		if (time_peek > 0.1f) {

			time_peek = 0.1f;

		}


		return (now - prev) / time_peek;
	}

	private void InitTrackMeasure(){

		LeftTrackPos = PeekPos(LeftTrackOff);
		RightTrackPos = PeekPos(RightTrackOff);

		TrackTimePeek = 0f;
	}

	/// <summary>
	/// Each point's velocity is projected on the body's forward axis and multiplied by -3, so a
	/// point moving forward gives a negative value; the new positions then become the next
	/// baseline.
	/// </summary>
	private void CalculateTrackSpeeds(){

		TrackTimePeek += Time.deltaTime;



		if (TrackTimePeek < 0.1f) {

			return;
		}

		Vector3 common_forward = gameObject.transform.forward;


		Vector3 left_next = PeekPos (LeftTrackOff);

		Vector3 left_speed = PeekSpeed (LeftTrackPos, left_next);

		Vector3 right_next = PeekPos (RightTrackOff);

		Vector3 right_speed = PeekSpeed (RightTrackPos, right_next);


		LeftTrackPos = left_next;

		RightTrackPos = right_next;


		DeltaL = Vector3.Dot(common_forward , left_speed);

		DeltaR = Vector3.Dot (common_forward, right_speed);

		DeltaL *= -3;
		DeltaR *= -3;


		TrackTimePeek = 0;

	}

	// Use this for initialization
	void Start () {

		TheTank = this.gameObject;

		TheBody = TheTank.GetComponent<Rigidbody> ();

		TheBody.centerOfMass = new Vector3 (0f, 0f, 0f);

		var Terrain = GameObject.Find ("/Terrain");
		if (Terrain != null) {
			terrain = Terrain.GetComponent<Terrain> ();

		}

		// Must come after TheTank is assigned, because PeekPos reads its transform.
		InitTrackMeasure ();

	}

	public float power = 100f;
	public float powerdrag = 300f;


	private Vector3 powerappvec,powerappang;

	public float maxspeed = 30f;
	public float maxangular = 1f;

	private GameObject TheTank;

	private Rigidbody TheBody;

	public List<string> CollidersWheelsTouch = new List<string>();

	public float forward_wire, rotate_wire;

	public float ax;

	public Vector3 rotatearound;
	public float rotateangle;

	private Terrain terrain;

	public float fix;

	public float DeltaL, DeltaR;

	void FixedUpdate () {


		CalculateTrackSpeeds ();



		fix = 0f;

		int TouchingTerrain = CollidersWheelsTouch.Count;




		Vector3 uplook = transform.root.gameObject.transform.up;




		// A y below 0.5 means the root is tilted more than 60 degrees; righting happens only then,
		// and only within 10 units above the sampled terrain height.
		if( uplook.y < 0.5f && terrain != null){


			float tr = terrain.SampleHeight( TheBody.position );

			float disttoterrain = (TheBody.position.y - tr);


			if(disttoterrain < 10f){




				Quaternion qfrom = Quaternion.FromToRotation (uplook, new Vector3(0f,1f,0f));


				float angle;


				Vector3 toturn;

				// The angle comes in degrees, and dividing by 57.3 gives about radians, e.g. 90
				// becomes 1.57. Its sine is positive, so the torque is +400 along the axis.
				qfrom.ToAngleAxis (out angle, out toturn);

				angle /= 57.3f;


				rotatearound = toturn;

				rotateangle = angle;



				TheBody.AddTorque (toturn * Mathf.Sign( Mathf.Sin(angle)) * 400f , ForceMode.Force);


				fix = Mathf.Sign( Mathf.Sin(angle)) * 400f;

			}




		}


		if (TouchingTerrain > 0) {



			float groundaccess = 1f;
			


			Vector3 velocity = TheBody.velocity;


			velocity = transform.InverseTransformDirection (velocity);



			powerappvec.x = 0f;
			powerappvec.y = 0f;
			powerappvec.z = forward_wire*maxspeed - velocity.z;


			float powerappvecmagnitude = powerappvec.magnitude;



			if( powerappvecmagnitude > 1f){


				Vector3 dirpower = powerappvec.normalized;

				float actualpower = power * groundaccess;


				// deltavc is the speed change one step at full power would give, using 1.4 times
				// the mass, and howneedit scales the force down when the gap is smaller; e.g.
				// power 100, step 0.02 and mass 1 give deltavc 1.43, so a gap of 1.2 gets about
				// 84.
				float deltavc = actualpower * Time.deltaTime / (TheBody.mass * 1.4f);


				if(deltavc != 0f){


					float howneedit = (powerappvecmagnitude ) / deltavc;

					if( howneedit > 1f ){
						howneedit = 1f;
					}



					Vector3 whatcanget = dirpower * actualpower * howneedit;

					TheBody.AddRelativeForce (whatcanget);
				}

			}



			powerappvec.x = - velocity.x;
			powerappvec.y = 0f;
			powerappvec.z = 0f;
			powerappvecmagnitude = powerappvec.magnitude;


			if(powerappvecmagnitude >= 0.1f){




				float Ax = 0;
				float Az = 0;
				float Ay = 0f;



				// With Ax, Ay and Az all zero, v3 is world up (0,1,0), so the world-space drag
				// loses its vertical part before AddForce applies it.
				Vector3 v1 = new Vector3(1f, Az - Ay, 0);
				Vector3 v2 = new Vector3(0, Ax - Ay, 1f);

				Vector3 v3 = -Vector3.Cross(v1,v2).normalized;





				Vector3 drag = transform.TransformDirection(powerappvec);
				Vector3 draglocal = ProjectVectorOnPlane (v3, drag);
				powerappvec = draglocal;



				powerappvecmagnitude = powerappvec.magnitude;

				if( powerappvecmagnitude > 0.1f){

					Vector3 dirpower = powerappvec.normalized;

					float actualpower = powerdrag * groundaccess;


					
					float deltavc = actualpower * Time.deltaTime / (TheBody.mass * 1.4f);


					if(deltavc != 0f){

						float howneedit = (powerappvecmagnitude ) / deltavc;

						if( howneedit > 1f ){
							howneedit = 1f;
						}


						
						Vector3 whatcanget = dirpower * actualpower * howneedit;
						TheBody.AddForce (whatcanget);
					}


				}






			}






			Vector3 angularvelocity = TheBody.angularVelocity;
			  
			angularvelocity = transform.InverseTransformDirection (angularvelocity);


			// With forward_wire below zero, the same rotate_wire asks for the opposite yaw.
			float shoulddo = rotate_wire*maxangular * (forward_wire >= 0f ? 1f : -1f);


			float deltavangular = shoulddo - angularvelocity.y;

			float deltavangularmag = Mathf.Abs(deltavangular);

			if( deltavangularmag > 0f){


				float sgdelta = deltavangular >= 0f ? 1f : -1f;

				float actualpower = power * groundaccess;

				// This uses twice the mass; only powerappang.y is ever written, so the torque is
				// purely about the hull's local up.
				float deltaycw = actualpower * Time.deltaTime / (TheBody.mass * 2f);



				if (deltaycw != 0f) {


					float howneedit = (deltavangularmag ) / deltaycw;


					if( howneedit > 1f ){
						howneedit = 1f;
					}


					float whatcanget = sgdelta * actualpower * howneedit;

					powerappang.y = whatcanget;
					TheBody.AddRelativeTorque (powerappang);
				}

			}









		}



		CollidersWheelsTouch.Clear ();


	}

	public static Vector3 ProjectVectorOnPlane(Vector3 planeNormal, Vector3 vector)
	{
		return vector - Vector3.Dot(vector, planeNormal) * planeNormal;
	}



}
