/*
 * Adds a ZaldezoLODHidden to each direct child at Start and hands it this DistanceHidden, so each
 * child hides by it.
 */
using UnityEngine;

public class ZaldezoLODHidden4Children : MonoBehaviour
{
    public float DistanceHidden = 500;
    
    // Use this for initialization
	void Start ()
	{
	    int cnt = gameObject.transform.childCount;
        for (int ii = 0; ii < cnt; ii++)
	    {
	        GameObject go = gameObject.transform.GetChild(ii).gameObject;
	        (go.AddComponent("ZaldezoLODHidden") as ZaldezoLODHidden).DistanceHidden = DistanceHidden;
	    }
	   
	}
	

}
