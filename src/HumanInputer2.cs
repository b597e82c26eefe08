/*
 * Merges keyboard, an on-screen joystick, device tilt and touch buttons into the
 * MechatStateMachine each frame. Both axes steer the arms by blending four of nine preset poses,
 * while only the outer half of the vertical axis drives the vehicle. Touch callbacks store flags
 * that Update combines with keyboard buttons.
 */
using UnityEngine;

public class HumanInputer2 : MonoBehaviour {
	
	private static int LEFT=0, RIGHT=1;







	private MechatStateMachine state;
	
	/// <summary>
	/// The poses form a 3 by 3 grid indexed 3*row+column, with row 0 at vertical +1, column 0 at
	/// horizontal -1 and the all-zero pose 4 at the centre.
	/// </summary>
	Vector4[,] armpos = new Vector4[9,2];

	private EasyJoystick joystick;

	private EasyButton bcl,bcr,bfl,bfr;

	private bool touch_fire_left, touch_fire_right;


	// Use this for initialization
	void Start () {
		
		
		state =  gameObject.GetComponent<MechatStateMachine>();


		armpos [0, LEFT] = new Vector4( 45f,-45f,-45f,0f);

		armpos [0, RIGHT] = new Vector4( 0f,0f,0f,0f);



		armpos [1, LEFT] = new Vector4( 0f,0f,0f,0f);
		armpos [1, RIGHT] = new Vector4( 0f,0f,0f,0f);
		



		armpos [2, LEFT] = new Vector4( 0f,0f,0f,0f);
		armpos [2, RIGHT] = new Vector4( 45f,45f,-45f,0f);



		
		armpos [3, LEFT] = new Vector4( 0f,-90f,0f,0f);
		armpos [3, RIGHT] = new Vector4( 0f,0f,-90f,0f);

		
		armpos [4, LEFT] = new Vector4( 0f,0f,0f,0f);
		armpos [4, RIGHT] = new Vector4( 0f,0f,0f,0f);




		armpos [5, LEFT] = new Vector4( 0f,0f,-90f,0f);
		armpos [5, RIGHT] = new Vector4( 0f,90f,0f,0f);



		armpos [6, LEFT] = new Vector4( 90f,-90f,-90f,0f);
		armpos [6, RIGHT] = new Vector4( 0f,0f,0f,0f);


		armpos [7, LEFT] = new Vector4( -135f,15f,-45f,0f);
		armpos [7, RIGHT] = new Vector4( -135f,15f,-45f,0f);



		armpos [8, LEFT] = new Vector4( 0f,0f,0f,0f);
		armpos [8, RIGHT] = new Vector4( 90f,90f,-90f,0f);






		joystick = GameObject.Find("/HUD4Mechat").GetComponent<EasyJoystick>();


		var buttons = GameObject.Find("/HUD4Mechat").GetComponentsInChildren<EasyButton>();



		for (int i=0;i<buttons.Length;i++) {

			if(buttons[i].name == "change_left"){
				bcl = buttons[i];
			}



			if(buttons[i].name == "change_right"){
				bcr = buttons[i];
			}

			if(buttons[i].name == "fire_left"){
				bfl = buttons[i];
			}

			if(buttons[i].name == "fire_right"){
				bfr = buttons[i];
			}
		}





	}



	/// <summary>
	/// Bilinear blend over 0..1: start is the corner at (0,0), start+1 at (1,0), start-3 at (0,1)
	/// and start-2 at (1,1); e.g. start 4 at (0.5, 0) averages poses 4 and 5.
	/// </summary>
	private Vector4 InterpolateArms(int start, float x , float y , int whicharm){
		
		Vector4 ar = armpos [start, whicharm];
		
		Vector4 ad = armpos [start - 3, whicharm];
		
		Vector4 al = armpos [start + 1, whicharm];
		
		Vector4 au = armpos [start - 2, whicharm];
		
		float X = 1;
		float Y = 1;
		
		float LX = 0;
		float LY = 0;
		
		
		Vector4 res = new Vector4 ();
		
		
		for (int i=0;i<4; i++) {
			
			float endX = (X - x)/(X - LX) * ar[i] + (x - LX)/(X - LX)*al[i];
			
			float endY = (X - x)/(X - LX) * ad[i] + (x - LX)/(X - LX)*au[i];
			
			float value = (Y - y)/(Y - LY) * endX + (y - LY)/(Y - LY)*endY;
			
			
			res[i] = value;
		}
		
		return res;
		
	}

	private float absmax(float f1 , float f2){


		if (Mathf.Abs (f1) > Mathf.Abs (f2)) {
			return f1;
		} else {
			return f2;
		}

	}
	
	/// <summary>
	/// Doubling then clamping means half deflection already reaches a grid edge: 0.3 gives 0.6, and
	/// 0.7 gives 1.
	/// </summary>
	private float ArmsAxis(float inp){

		inp *= 2;


		if (inp < -1) {
			inp = -1;
		}

		if (inp > 1) {
			inp = 1;
		}



		return inp;

	}

	public void OnChangeLeftPressed(){



			state.change_left_weapon = true;



	}


	public void OnChangeRightPressed(){


			state.change_right_weapon = true;



	}



	public void OnFireLeft(string sstate){



		// Only the string "true" counts as pressed; keeping it in touch_fire_left lets Update's OR
		// hold fire while the touch lasts.
		state.fire_left = touch_fire_left = sstate == "true";




		
	}


	public void OnFireRight(string sstate){
		

		state.fire_right = touch_fire_right = sstate == "true";
		

		
		
	}






	private float dy , dx;

	void Update () {



		//Test joystick and button in every frame


		dy = joystick.JoystickAxis.y;
		dx = joystick.JoystickAxis.x;

		float y = absmax (Input.GetAxis ("Vertical") ,  dy);

		


		
		float w = Input.acceleration.x * 2;
		
		if (w < -1) {
			w = -1;
		}
		
		if (w > 1) {
			w = 1;
		}
		
		
		float x = absmax (absmax (Input.GetAxis ("Horizontal"), dx), w);
		
		float a = ArmsAxis (y);
		float b = ArmsAxis (x);
		
		int start = 4;
		
		float sx = 0;
		float sy = 0;


		// Chooses the quadrant by sign and maps into its local 0..1 range, e.g. a 0.5 and b -0.4
		// give start 3, sx 0.6 and sy 0.5.
		if (a >= 0 && b < 0) {



			start = 3;

			sx = 1f + b;
			sy = a;


		}

		if (a >= 0 && b >= 0) {



			start = 4;
			sx = b;
			sy = a;
			


		}

		if (a < 0&& b < 0) {

			start = 6;
			sx = 1 + b;
			sy = 1 + a;


		}

		if (a < 0 && b >= 0) {


			start = 7;
			sx = b;
			sy = 1 + a;


			
		}


		state.left_direct = InterpolateArms(start, sx, sy, LEFT);
		state.right_direct = InterpolateArms(start, sx, sy, RIGHT);

		
		
		// A held gun replaces the blended pose with entry 1.
		if(state.state_arms[0].active_weapon is WeaponGun){
			state.left_direct = armpos[1,LEFT];
		}
		
		if( state.state_arms[1].active_weapon is WeaponGun){
			state.right_direct = armpos[1,RIGHT];
		}

		// OR keeps a press from touch or keyboard set until MechatStateMachine clears it in its
		// next physics step.
		state.change_left_weapon |= Input.GetButtonDown ("change left weapon");
		state.change_right_weapon |= Input.GetButtonDown ("change right weapon");
		
		
		
		state.fire_left = touch_fire_left || Input.GetButton ("FireLeft");
		state.fire_right = touch_fire_right || Input.GetButton ("FireRight");
		
		

		if( state.change_left_weapon ){


			Debug.Log("CHANGE LEFT");



		}



		state.direction = new Vector2 (x, ConvertYAxis (y));



	}

	/// <summary>
	/// Magnitudes below 0.5 give 0 and the rest maps onto 0..1, e.g. 0.75 gives 0.5.
	/// </summary>
	private float ConvertYAxis(float axis){
		
		
		if (Mathf.Abs(axis) < 0.5f) {
			
			return 0f;
			
		}
		
		if (axis > 0) {
			
			axis -= 0.5f;
			
		} else {
			
			axis += 0.5f;
		}
		
		axis *= 2f;
		
		return axis;
		
	}



}
