/*
 * Decides each frame whether the vehicle's WeaponGun should fire at the target given to SetTarget.
 * Firing needs ShouldTryFire(true), a present, active and, if it has a GameActor, living target,
 * distance within Speed times TimeRun, a facing within about 26 degrees, and no other object first
 * on the ray.
 */
using UnityEngine;

public class MECarShooter : IShooter {
	WeaponGun TheGun;
	GameObject Target;

	public MECarShooter() {
	}

	public void Start() {
		this.TheGun = gameObject.GetComponentInChildren<WeaponGun>();
	}

	public override float GetPreferedDistance () {
		// Used by ArmyCarAI2 as the distance of its firing spots from the target.
		return 50;
	}

	GameActor TargetActor;

	public override void SetTarget(GameObject target) {
		TargetActor = null;
		this.Target = target;
		if (Target != null) {
			TargetActor = Target.GetComponent<GameActor>();
		}
	}

	public void Update() {
		this.TheGun.RequestFire(this.TheGun.mode, ShouldFire());
	}

	bool mShouldTryFire;

	public override void ShouldTryFire(bool fire) {
		mShouldTryFire = fire;
	}

	bool ShouldFire() {
		if (mShouldTryFire == false) {
			return false;
		}
		if (Target == null) {
			return false;
		}
		if (Target.activeSelf == false) {
			return false;
		}

		if (TargetActor != null) {
			if (TargetActor.Alive == false) {
				return false;
			}
		}

		Vector3 postemp = gameObject.transform.position;
		Vector3 direction = gameObject.transform.forward;
		float distance = Vector3.Distance(postemp, Target.transform.position);
		if (distance > TheGun.Speed * TheGun.TimeRun) {
			return false;
		}
		Vector3 forward = (Target.transform.position - gameObject.transform.position);
		if (Vector3.Dot(forward.normalized, direction) < 0.9f ) {
			return false;
		}
		postemp += gameObject.transform.up * 2f;
		RaycastHit hit;
		// The ray starts 2 units up and 2 ahead; hitting nothing still allows firing, and only a
		// first hit whose root is not the target blocks it.
		bool hitted = Physics.Raycast(new Ray(postemp + direction * 2f, direction), out hit, TheGun.Speed * TheGun.TimeRun);

		if (hitted) {
			if (hit.collider.gameObject.transform.root.gameObject != Target) {
				return false;
			}
		}
		return true;
	}
}
