/*
 * Deactivates its own object at Start when graphics quality is below 0.9, and otherwise keeps it
 * active.
 */
using UnityEngine;

public class ZaldezoLODHighDemand : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	    if (GameGlobal.TheInstance.GraphicsQuality < 0.9f)
	    {
	        gameObject.SetActive(false);
	    }
	    else
	    {
            gameObject.SetActive(true);
        }
	     
	}

  
}
