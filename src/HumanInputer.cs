/*
 * Writes keyboard and gamepad input into the MechatStateMachine each frame: the axes set the drive
 * direction, letter keys pick one of nine preset left and right arm poses, and buttons set the
 * weapon change and fire flags.
 */
using UnityEngine;

public class HumanInputer : MonoBehaviour {
	
	private static int LEFT=0, RIGHT=1;
	private MechatStateMachine state;
	
	/// <summary>
	/// Indices 6 and 8 are never chosen by this script.
	/// </summary>
	Vector4[,] armpos = new Vector4[9,2];

	// Use this for initialization
	void Start () {
		
		
		state =  gameObject.GetComponent<MechatStateMachine>();

		armpos [0, LEFT] = new Vector4( 0f,0f,0f,0f);
		armpos [0, RIGHT] = new Vector4( 90f,90f,-90f,0f);
		
		armpos [1, LEFT] = new Vector4( 0f,0f,0f,0f);
		armpos [1, RIGHT] = new Vector4( 0f,0f,0f,0f);
		
		armpos [2, LEFT] = new Vector4( 90f,-90f,-90f,0f);
		armpos [2, RIGHT] = new Vector4( 0f,0f,0f,0f);
		
		
		armpos [3, LEFT] = new Vector4( 20f,-20f,-90f,0f);
		armpos [3, RIGHT] = new Vector4( 0f,90f,0f,0f);
		
		armpos [4, LEFT] = new Vector4( 0f,0f,-90f,0f);
		armpos [4, RIGHT] = new Vector4( 0f,0f,-90f,0f);
		
		armpos [5, LEFT] = new Vector4( 0f,-90f,0f,0f);
		armpos [5, RIGHT] = new Vector4( 20f,20f,-90f,0f);
		
		armpos [6, LEFT] = new Vector4( 90f,-90f,-90f,0f);
		armpos [6, RIGHT] = new Vector4( 0f,0f,0f,0f);

		armpos [7, LEFT] = new Vector4( -135f,15f,-45f,0f);
		armpos [7, RIGHT] = new Vector4( -135f,15f,-45f,0f);

		
		armpos [8, LEFT] = new Vector4( 90f,-90f,-90f,0f);
		armpos [8, RIGHT] = new Vector4( 0f,0f,0f,0f);
		
	
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		
		
		
		float y = Input.GetAxis("Vertical");
		float x = Input.GetAxis("Horizontal");
		
		state.direction = new Vector2(x,y);
		
		
		
		
		
		int index = -1;
		
		// Later checks override earlier ones, so holding q and d picks 5; with no key held, index
		// stays -1 and the arms keep their previous pose.
		if( Input.GetButton("q")){
			index = 0;
		}
		
		if( Input.GetButton("w")){
			index = 1;
		}

		if( Input.GetButton("e")){
			index = 2;
		}
		
		
		if( Input.GetButton("a")){
			index = 3;
		}
		
		if( Input.GetButton("s")){
			index = 4;
		}
		
		
		if( Input.GetButton("d")){
			index = 5;
		}
		
		if( Input.GetButton("back")){
			index = 7;
		}
		
		
		
		if( index >= 0 ){
			
			
			state.left_direct = armpos[index , LEFT];
			state.right_direct = armpos[index,RIGHT];
		}
		
		
		// GetButtonDown is true only in the frame the button goes down, while the fire flags stay
		// true as long as the button is held.
		state.change_left_weapon = Input.GetButtonDown ("change left weapon");
		state.change_right_weapon = Input.GetButtonDown ("change right weapon");
		
		
		
		
		state.fire_left = Input.GetButton ("FireLeft");
		state.fire_right = Input.GetButton ("FireRight");
		
		
	}
}
