/*
 * Gives the object a kill level one above its highest Armor level, and tells the object to die
 * when a hit's energy level matches that level exactly.
 */
using UnityEngine;

public class DeathByHit : MonoBehaviour
{
    public int Level; 
    public int b1, b2;
	// Use this for initialization
	void Start ()
	{
	    Armor[] al = gameObject.GetComponents<Armor>();

	    Level = 0;
        foreach (Armor a in al)
	    {
	        // For Armor levels 2 and 5, Level ends at 6. With no Armor components it stays 0.
	        if (a.Level >= Level) Level = a.Level + 1;
	    }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnHitWithEnergy(HitEnergy hitenergy)
    {
         b1 = 1;
        // Only an exact match kills, so both weaker and stronger energy do nothing.
        if (hitenergy.Level == Level)
        {
            b2 = 1;
            gameObject.SendMessage("OnDie", SendMessageOptions.DontRequireReceiver);
        }
    }

}
