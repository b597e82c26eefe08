/*
 * Every tenth of a second, picks a detail level from the camera distance and from whether the
 * object lies in front of the camera. It then switches between the full mesh, a cube sized to the
 * BoxCollider, and nothing. Low graphics quality forces at least the cube. Changes are applied
 * only when the level differs from the last one.
 */
using UnityEngine;

public class ZaldezoLOD : MonoBehaviour
{
	BoxCollider TheBox;
	public float Disance1 = 200;
	public float Disance2 = 400;
	public float Disance3 = 800;

	GameObject low_lod2;
    MeshRenderer TheRenderer; 
	Material very_ugly_material;
	float time = 0;

	int min;
	int prev;
	// Use this for initialization
	void Start ()
	{
	    TheBox = gameObject.GetComponent<BoxCollider>();

        TheRenderer = gameObject.GetComponent<MeshRenderer>();
        very_ugly_material = Resources.Load("LODUglyMaterial") as Material;

		
		low_lod2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
		low_lod2.transform.parent = gameObject.transform;

		// The cube takes the collider's size and centre, so it fills the same box as the real
		// mesh.
		low_lod2.transform.localScale = TheBox.size;
		low_lod2.transform.localPosition = TheBox.center;
	    
		low_lod2.transform.localEulerAngles = new Vector3(1,1,1);
		low_lod2.SetActive(false);
		low_lod2.GetComponent<MeshRenderer>().material = very_ugly_material;


		
		// Needs GameGlobal.TheInstance to exist before this Start runs.
		float quality = GameGlobal.TheInstance.GraphicsQuality;

		min = 0;
		if (quality < 0.2f) min = 2;
		    
	}
	
	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		if (time < 0.1f) return;
		time = 0;

	    int lod = 0;
	    float dist = Vector3.Distance(Camera.main.transform.position, gameObject.transform.position);
	    // backx is the cosine between camera forward and the direction to the object: 1 means
	    // straight ahead, and below -0.25 means more than about 104 degrees off forward.
	    float backx = Vector3.Dot(Camera.main.transform.forward, (gameObject.transform.position- Camera.main.transform.position).normalized);
	 
		// Within Disance1 the full mesh shows even behind the camera. Farther out, an object
		// behind the camera drops straight to level 3, so at 300 units with backx -0.5 it is
		// hidden.
		if (dist < Disance1)   
		{
			lod = 0;			
		}
		else if ( dist < Disance2    && backx > -0.25f )
		{
		    lod = 1;
		}
		else if ( dist < Disance3  && backx > -0.25f)    
		{
			lod = 2;
		}
		else
		{
		    lod = 3;
		}
		

		// With quality below 0.2, min is 2, so even a nearby object shows only the cube.
		if (lod < min) lod = min;

		// prev starts at 0, which matches the state Start leaves (mesh on, cube hidden), so level
		// 0 needs no first switch.
		if (lod != prev)
		{
			prev = lod;

			if (lod == 0 || lod == 1)
			{
				low_lod2.SetActive(false);
                TheRenderer.enabled = true;
			}
			if (lod == 2)
			{
                TheRenderer.enabled = false;
                low_lod2.SetActive(true);
			}
			if (lod == 3)
			{
                TheRenderer.enabled = false;
			    low_lod2.SetActive(false);
			}

		}

	}
}
