/*
 * Holds control state written by input components and applies it each physics step. The drive
 * direction goes to Engine and arm poses to WireArms, and aim is briefly steered at the enemy most
 * in front while firing. Each arm's MechatStateData then handles weapon change and firing, and the
 * change flags are cleared afterwards, so a press acts once.
 */
using UnityEngine;
using System;

public class MechatStateMachine : MonoBehaviour {



	public	Vector4 right_direct = new Vector4();

	public Vector4 left_direct = new Vector4();
	
	public Vector2 direction = new Vector2();
	
	public Vector2 targeting = new Vector3();

	public bool change_left_weapon=false;
	public bool change_right_weapon=false;
	
	public bool fire_left=false;
	public bool fire_right=false;




	public MechatStateData[] state_arms = new MechatStateData[2];

	private WireArms arms;

	private Engine engine;




	
	void Start () {



		arms = GetComponent<WireArms>();

		engine = GetComponent<Engine>();


		GameObject arml = Utils.FindChild (gameObject, "left_shoulder/arm_upper_l/arm_lower_l/fistholds");
		GameObject armr = Utils.FindChild ( gameObject,"right_shoulder/arm_upper_r/arm_lower_r/fistholds");





		state_arms [0] = new MechatStateData ();
		state_arms [1] = new MechatStateData ();

		state_arms [0].Init (arml, -1);
		state_arms [1].Init (armr, +1);




	
	
		
		var armors = GetComponents<Armor> ();
		foreach (Armor armor in armors) {
			// e.g. difficulty 0.5 gives 0.2 + 0.75 = 0.95.
			armor.EnergyHitShieldFactor = 0.2f + 1.5f * GameGlobal.TheInstance.GameplayDifficulty ;
		}

	}





	private bool lock_on_target;
	private float lock_on_target_time;

	private float[] correcty = new float[2];
	private float[] correctx = new float[2];

	void FixedUpdate () {


		engine.forward_wire = direction.y;
		engine.rotate_wire = direction.x;




		
		if (state_arms [0].mode == MechatStateMode.Normal)
			arms.left = left_direct;

		if (state_arms [1].mode == MechatStateMode.Normal)
			arms.right = right_direct;





		// Stored angles replace the arms' x and y for up to a second; then the lock drops and, if
		// still firing, a new search runs in the same step.
		if (lock_on_target) {


			arms.left.x = correcty[0];

			arms.right.x = correcty[1];

			arms.left.y = -correctx[0];
			arms.right.y = -correctx[1];

			lock_on_target_time+=Time.deltaTime;

			if(lock_on_target_time > 1f){

				lock_on_target = false;
			}


		}


		if (fire_left || fire_right) {


			if (!lock_on_target) {



				float tdot = 0f;

				var me = GetComponent<GameActor>();

				GameObject target = null;

				GameActor ta = null;

				foreach(var a in GameGlobal.TheInstance.Actors ){



					// Since tdot starts at 0, only enemies in the front half, not exactly
					// sideways, can be chosen; the one with the largest cosine to forward wins.
					if( a.Team == me.Team || !a.Alive || a.IsVirtual ){ continue;}




					Vector3 dire = a.gameObject.transform.position;



					dire -= gameObject.transform.position;

					dire.Normalize();

					float dot = Vector3.Dot(dire, gameObject.transform.forward);

					if( dot > tdot && dot > 0f){
						tdot = dot;

						target =  a.gameObject;

						ta = a;
					}





				}



				if(target != null){



					float direct = 4.175f;



					float left = 2f;
					float right = 2f;

					var me_trans = gameObject.transform;

					var me_rotation = me_trans.rotation;


	
					for(int i=0;i<2;i++){


						// Each arm pivot is 4.175 up and 2 to the side; the inverted TRS puts the
						// target, raised to its bounds centre, into that pivot's frame.
						var  pos = me_trans.position   + me_trans.up * direct + me_trans.right* (i== 0 ? -left : right);
						var  mat = Matrix4x4.TRS (pos, me_rotation , new Vector3(1f,1f,1f) ).inverse;


						Vector3 target_pos = target.transform.position;
						
						if(ta != null){


							target_pos += target.transform.up * ta.TheBounds.center.y;


						}


						target_pos = mat.MultiplyPoint3x4( target_pos );
						

						// Degrees, e.g. a target at local (0, 10, 10) gives correcty -45.
						correcty[i] =   -1f*  Mathf.Atan2( target_pos.y, target_pos.z ) *57.3f;

						
						
						correctx[i] =   -1f*  Mathf.Atan2( target_pos.x, target_pos.z ) *57.3f;

					}





					lock_on_target = true;


					lock_on_target_time = 0f;

				}





			}


		}



		if (!fire_left && !fire_right) {

			if( lock_on_target){
				lock_on_target = false;
			}

		}



		// Passed by ref, so HandleState works on the pose after input and aiming.
		state_arms [0].HandleState (change_left_weapon, fire_left, ref arms.left);
		state_arms [1].HandleState (change_right_weapon, fire_right, ref arms.right);

		change_left_weapon = false;

		change_right_weapon = false;


	}


}
