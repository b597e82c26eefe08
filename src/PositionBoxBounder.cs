/*
 * Every frame, clamps the object's position on each axis into the box spanned by start and stop,
 * and draws the box's twelve edges as debug lines so the bounds show in the editor.
 */
using UnityEngine;

public class PositionBoxBounder : MonoBehaviour {

	/// <summary>
	/// Lower corner of the box. Each component should be no greater than the matching one in stop:
	/// the stop checks run last, so stop wins where the two overlap.
	/// </summary>
	public Vector3 start;
	public Vector3 stop;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Example with start.x 0 and stop.x 10: an x of -3 becomes 0, an x of 12 becomes 10, and
		// an x of 4 is kept.
		Vector3 pos = gameObject.transform.position;
		bool changed = false;

		if( pos.x < start.x ) {
			pos.x = start.x;
			changed = true;
		}
		if( pos.y < start.y ) {
			pos.y = start.y;
			changed = true;
		}
		if( pos.z < start.z ) {
			pos.z = start.z;
			changed = true;
		}

		if( pos.x > stop.x ) {
			pos.x = stop.x;
			changed = true;
		}
		if( pos.y > stop.y ) {
			pos.y = stop.y;
			changed = true;
		}
		if( pos.z > stop.z ) {
			pos.z = stop.z;
			changed = true;
		}

		// The position is written back only when at least one axis was clamped.
		if( changed ) {
			gameObject.transform.position = pos;
		}

		// These four lines draw the bottom rectangle at start.y, the next four draw the vertical
		// edges, and the last four draw the top rectangle at stop.y.
		Debug.DrawLine( new Vector3(start.x, start.y, start.z), new Vector3(stop.x, start.y, start.z) );
		Debug.DrawLine( new Vector3(stop.x, start.y, start.z), new Vector3(stop.x, start.y, stop.z) );
		Debug.DrawLine( new Vector3(stop.x, start.y, stop.z), new Vector3(start.x, start.y, stop.z) );
		Debug.DrawLine( new Vector3(start.x, start.y, stop.z), new Vector3(start.x, start.y, start.z) );

		Debug.DrawLine( new Vector3(start.x, start.y, start.z), new Vector3(start.x, stop.y, start.z) );
		Debug.DrawLine( new Vector3(stop.x, start.y, start.z), new Vector3(stop.x, stop.y, start.z) );
		Debug.DrawLine( new Vector3(stop.x, start.y, stop.z), new Vector3(stop.x, stop.y, stop.z) );
		Debug.DrawLine( new Vector3(start.x, start.y, stop.z), new Vector3(start.x, stop.y, stop.z) );

		Debug.DrawLine( new Vector3(start.x, stop.y, start.z), new Vector3(stop.x, stop.y, start.z) );
		Debug.DrawLine( new Vector3(stop.x, stop.y, start.z), new Vector3(stop.x, stop.y, stop.z) );
		Debug.DrawLine( new Vector3(stop.x, stop.y, stop.z), new Vector3(start.x, stop.y, stop.z) );
		Debug.DrawLine( new Vector3(start.x, stop.y, stop.z), new Vector3(start.x, stop.y, start.z) );

	}
}
