/*
 * After the camera renders, draws the radar texture and a dot for every live, non-virtual team "2"
 * actor other than Reference, placed by its position relative to Reference.
 */
using UnityEngine;
using System;

public class Radar : MonoBehaviour , IPostRenderCB{

	public Texture2D radar;

	public Texture2D point;

	public GameObject Reference;

	public Rect radarrect = new Rect( -450f,-150f,150f,150f);


	// Use this for initialization
	void Start () {
	
		radar = Resources.Load ("radar") as Texture2D;

		point = Resources.Load ("pointonradar") as Texture2D;

		Utils.RegisterPostRenderComponent (this);

	}

	void OnDestroy()
	{
		Utils.UnRegisterPostRenderComponent (this);
	}






	
	public void SendPostRenderCB () {


		if (!gameObject.activeInHierarchy) {
			return;
		}

		if (Reference == null) {
			return;
		}


		GL.PushMatrix ();

		GL.LoadPixelMatrix ();

		Draw.LRectangeWithTexture (radarrect, radar, new Color32 (0, 0, 0, 0));




		foreach (var actor in GameGlobal.TheInstance.Actors) {




			if (actor.gameObject == Reference || !actor.Alive || actor.IsVirtual || actor.Team!="2") {

				continue;
			}


			Vector2 dir = Utils.To2D(Reference.transform.InverseTransformPoint(actor.gameObject.transform.position));

			float dist = dir.magnitude;

			dir.Normalize();

			// atan squashes distance into 0..1, so 1000 units lands at 0.5 of the 70 pixel radius,
			// 35 pixels out, and far targets approach the rim.
			float angl = Mathf.Atan( dist/1000f)/1.57f;


			var np = new Vector2( radarrect.x + radarrect.width*0.5f + dir.x*angl*70f,
			                     radarrect.y + radarrect.height*0.5f + dir.y*angl*70f);


			// An 8 by 8 pixel dot centred on np.
			var rn = new Rect(np.x-4,np.y-4,8,8);


			Draw.LRectangeWithTexture (rn, point, new Color32 (0, 0, 0, 0));

		}



		GL.PopMatrix ();

	}



}
