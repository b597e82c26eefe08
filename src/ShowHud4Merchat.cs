/*
 * Feeds a mech's HUD. Each frame, each arm's displayed weapon icon and ammunition fraction go to
 * the tagged IconShower and Gauge components, and after rendering the level-0 armor's shield bar
 * is drawn inside ArmorRectangle.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowHud4Merchat : MonoBehaviour , IPostRenderCB {

	public GameObject TheMechat;

	private MechatStateMachine TheMechatStateMachine;


	private IconShower left_weapon;
	private IconShower right_weapon;


	private Gauge gauge_left_weapon;
	private Gauge gauge_right_weapon;


	public Rect ArmorRectangle;

	private Armor armor;

	private float armor_ratio;

	// Use this for initialization
	void Start () {
	
		List<IconShower> shows = new List<IconShower> ();
		shows.AddRange (GetComponents<IconShower> ());

		for (int i=0; i<shows.Count; i++) {

			// If several components share a tag, the last one is used.
			if ( shows [i].icontag == "left_weapon") {

				left_weapon = shows [i];
			    
			}

			if ( shows [i].icontag == "right_weapon") {
				
				right_weapon = shows [i];

			}





		}


		foreach (var g in GetComponents<Gauge> ()) {

			if (g.gaugetag == "left_weapon") {
				gauge_left_weapon = g;
			}

			if (g.gaugetag == "right_weapon") {
				gauge_right_weapon= g;
			}


		}
	
		TheMechatStateMachine = TheMechat.GetComponent<MechatStateMachine> ();


		// Armor is read from the mech's object; with several Level 0 components, the last one
		// wins.
		var arms = TheMechatStateMachine.GetComponents<Armor> ();
		for (int i=0;i<arms.Length;i++) {

			if( arms[i].Level == 0){
				armor=arms[i];
			}

		}





		Utils.RegisterPostRenderComponent (this);



	}




	private void ShowWeapon(MechatStateData state,IconShower shower, Gauge gauge){



		Weapon now = state.GetShouldDisplayWeaponOnHUD ();






		// Checked before now.icon and the ammunition are read.
		if (now == null) {
			shower.value = null;
			gauge.value = 0f;

			return;
		}

		shower.value = now.icon;

		gauge.value = now.Ammunition / now.AmmunitionMax;



	}




	// Update is called once per frame
	void Update () {
	


		if (TheMechatStateMachine == null) {
			return;
		}



		ShowWeapon (TheMechatStateMachine.state_arms [0],left_weapon, gauge_left_weapon);

		ShowWeapon (TheMechatStateMachine.state_arms [1],right_weapon, gauge_right_weapon);


		// Without armor the ratio is left unchanged, and SendPostRenderCB draws nothing in that
		// case.
		if (armor != null)
			armor_ratio = armor.CurrentShield / armor.MaxShield;

	}



	void OnDestroy(){
		Utils.UnRegisterPostRenderComponent(this);
	}


	public void SendPostRenderCB(){
		
		if (!gameObject.activeInHierarchy) {
			return;
		}

		if (armor == null) {
			return;
		}
		
		GL.PushMatrix ();
		  
		GL.LoadPixelMatrix ();


		Draw.LRectange (ArmorRectangle, new Color32(34,37,96,128));


	
		// Inset 2 pixels per side and scaled by the ratio, so width 104 at ratio 0.5 gives a 50
		// pixel fill over the background.
		Draw.LRectange (new Rect  (ArmorRectangle.x + 2, ArmorRectangle.y +2, (ArmorRectangle.width-4)*armor_ratio, ArmorRectangle.height-4),new Color32(255,0,0,128));



		GL.PopMatrix ();		
	}


	
}
