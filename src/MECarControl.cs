/*
 * Copies the DriveWire pair into MEEngine every frame, x as the turn input and y as the throttle.
 */
using UnityEngine;

public class MECarControl : MonoBehaviour
{
	public Vector2 DriveWire;
	public bool FireWire;

	MEEngine engine;
	Weapon weapon;

	void Start() {
		this.engine = gameObject.GetComponent<MEEngine>();
	}

	void Update() {
		this.engine.forward_wire = DriveWire.y;
		this.engine.rotate_wire = DriveWire.x;
	}
}
