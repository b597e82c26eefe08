// Stand-in for the asset-store touch controls (not the package itself), written from the game's
// callers: the joystick holds its axis; a button is found by its object's name, and its presses
// reach the mech as the messages that the start sends.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public Vector2 JoystickAxis;
}

public class EasyButton : MonoBehaviour
{
}
