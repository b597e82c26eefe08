/*
 * About every 0.9 seconds, hides or shows the MeshRenderers of this object's direct children. It
 * compares the squared camera distance with squared thresholds, which avoids a square root.
 * Renderers are toggled only when visibility flips.
 */
using UnityEngine;

public class ZaldezoLODHidden : MonoBehaviour
{
	BoxCollider TheBox;
	public float DistanceHidden = 300;
	float DistanceHidden2 = 90000f;
	int cnt;
	float time = 0;
	bool prev_visible = false;

	// Use this for initialization
	void Start ()
	{
		// The child count is fixed here, so children added after Start are never toggled.
		cnt = transform.childCount;
		  
		// 300 becomes 90000. Changes to DistanceHidden after Start are ignored.
		DistanceHidden2 = DistanceHidden * DistanceHidden;
	    
		// Assumes the renderers start enabled, so a first hidden check turns them off and a first
		// visible check does nothing.
		prev_visible = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		if (time < 0.9f) return;
		time = 0;
	    
		float distc = (Camera.main.transform.position - gameObject.transform.position).sqrMagnitude;
		float backx = Vector3.Dot(Camera.main.transform.forward, (gameObject.transform.position - Camera.main.transform.position).normalized);
	    
		bool visibleL = true;

		// 10000 is 100 squared. Objects behind the camera hide once they are more than 100 units
		// away; others hide only beyond DistanceHidden.
		if ( distc > DistanceHidden2 || (distc > 10000 && backx < -0.25f) )  visibleL = false;

		if (visibleL)
		{
		   if (prev_visible == false)
		   {
			   for (int ii = 0; ii < cnt; ii++)
			   {
				   MeshRenderer mr = transform.GetChild(ii).gameObject.GetComponent<MeshRenderer>();
				   if (mr != null) mr.enabled = true;
   
			   }
		   }
		  
		}
		else
		{
			if (prev_visible == true)
			{
				for (int ii = 0; ii < cnt; ii++)
				{
					MeshRenderer mr = transform.GetChild(ii).gameObject.GetComponent<MeshRenderer>();
					if (mr != null) mr.enabled = false;
	 
				}
			}
		}
		
		prev_visible = visibleL;
	}
}
