/*
 * Every 2 s, switches the sword and wrecker on when ArmyCarAI2's current target is less than 25
 * units away, and off when it is farther or there is no target.
 */
using UnityEngine;

public class MechaAIFencer: MonoBehaviour
{
	WeaponSword sword;
	WeaponWrecker wrecker;
	ArmyCarAI2 mainai;
	float time;
	
	void Start() {
		this.sword = gameObject.GetComponentInChildren<WeaponSword>();
		this.wrecker = gameObject.GetComponentInChildren<WeaponWrecker>();
		this.mainai = gameObject.GetComponent<ArmyCarAI2>();
	}
	
	/// <summary>
	/// Accepts the AI level but ignores it.
	/// </summary>
	public void ConfigureAILevel(float level) {
	}
	
	void Update() {
		time += Time.deltaTime;
		// Requests change at most every 2 s, so a target entering range may wait up to that long.
		if (time > 2) {
			time = 0;
			if (mainai.CurrentCommand.TheGameObject == null) {
				this.sword.RequestFire(this.sword.mode, false);
				this.wrecker.RequestFire(this.wrecker.mode, false);
			}
			else {
				float dist = Vector3.Distance(gameObject.transform.position, mainai.CurrentCommand.TheGameObject.transform.position);
				bool should = dist < 25;
				this.sword.RequestFire(this.sword.mode, should);
				this.wrecker.RequestFire(this.wrecker.mode, should);
			}
		}
	}
}
