using UnityEngine;

public class SmoothFollowAdaptive : MonoBehaviour 
{
	// The target we are following
	public GameObject target;
	
	public float max = 100;
	
	public Vector3 slow;
	public Vector3 fast;
	
	public float min;
	
	private Vector3 curr;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	void Start()
	{
		curr = slow;
	}
	
	void Update()
	{
	}

	void LateUpdate()
	{
		// Early out if we don't have a target
		if (!target)
			return;
		
		var speed = target.rigidbody.velocity.magnitude;
		
		var intp = (speed-min)/(max-min);
		if (intp<0)
			intp = 0;
		if (intp>1)
			intp = 1;
		
		var want = Vector3.Lerp(slow, fast, intp);

		curr = Vector3.Lerp(curr, want, Time.deltaTime*1);
	
		var height = curr.y; 
		var distance = curr.x;
		var disp = curr.z;
		
		// Calculate the current rotation angles
		var wantedRotationAngle = target.transform.eulerAngles.y;
		var wantedHeight = target.transform.position.y + height;

		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.transform.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
			
		// Always look at the target
		transform.LookAt (target.transform);
		
		// disp
		transform.position += currentRotation * Vector3.forward * disp;
	}
}
