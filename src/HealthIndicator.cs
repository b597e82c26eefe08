/*
 * Draws a shield bar above the object. Update stores its screen position and fill ratio, and
 * SendPostRenderCB, called after rendering once registered through Utils, draws it.
 */
using UnityEngine;

public class HealthIndicator : MonoBehaviour,IPostRenderCB {

	public Material m;

	private Camera cam;

	public float up=3f;

	private Vector3 pos , upv;
	private float rat;

	private Armor armor;

	// Use this for initialization
	void Start () {

		cam = GameObject.Find ("/Main Camera").GetComponent<Camera> ();

		upv = new Vector3 (0f, up, 0f);

		var arms = gameObject.GetComponents<Armor> ();
		for (int i=0;i<arms.Length;i++) {

			// With several Level 0 Armor components, the last one is used.
			if( arms[i].Level == 0){
				armor=arms[i];
			}

		}

		Utils.RegisterPostRenderComponent(this);
	}



	private bool shoulddraw;

	// Update is called once per frame
	void Update () {

		shoulddraw = false;

		float dotview = Vector3.Dot (cam.transform.forward, gameObject.transform.position - cam.transform.position);

		if( dotview <= 0f){
			//behind camera do not draw
			return;
		}

		// Raised by up world units and converted to screen pixels to match GL.LoadPixelMatrix.
		pos = cam.WorldToViewportPoint (gameObject.transform.position + upv);
		pos = cam.ViewportToScreenPoint (pos);





		if (armor == null) {
			return;
		}

		rat = armor.CurrentShield / armor.MaxShield;

		shoulddraw = true;



	}

	void OnDestroy(){
		Utils.UnRegisterPostRenderComponent(this);
	}

	public void SendPostRenderCB(){

		if (!gameObject.activeInHierarchy) {
			return;
		}

		if (!shoulddraw || armor == null || rat == 0f) {
			return;
		}

		int CM = GUIUtils.CMToPixels;


		// With CM 100, height is 10 and width 37, so the grey bar is 74 by 20 pixels centred on
		// pos and the yellow fill grows from its left edge.
		int height = CM / 10  ;

		int width = (int)(0.75f * CM) / 2;

		GL.PushMatrix ();




		GL.LoadPixelMatrix ();




		Draw.RectangeDirect(pos.x - width,pos.y-height , width*2,height*2,new Color32(128,128,128,128));

		Draw.RectangeDirect(pos.x-width , pos.y - height , 2f * rat * width, height*2,new Color32(255,255,0,128));




		GL.PopMatrix ();



	}




}
