/*
 * Every frame, clamps each axis of the rigidbody velocity to within plus or minus that axis of
 * Max, and writes it back only if some axis was clipped.
 */
using UnityEngine;

public class SpeedBounder : MonoBehaviour 
{
	public Vector3 Max;
	
	private void Start()
	{
	}
		
	private void Update()
	{
		var v = rigidbody.velocity;
		
		var bch = false;
		for (int i=0;i<3;i++)
		{
			if (v[i] > Max[i])
			{
				v[i] = Max[i];
				bch = true;
			}
			if (v[i] < -Max[i])
			{
				v[i] = -Max[i];
				bch = true;
			}
		}
		
		if (bch)
			rigidbody.velocity = v;
	}

}
