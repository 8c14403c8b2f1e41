// A replacement for the Standard Assets character motor: only the movement values that
// steroidScript scales. It moves nothing.
using UnityEngine;

public class CharacterMotor : MonoBehaviour {

	public CharacterMotorMovement movement = new CharacterMotorMovement ();
}

public class CharacterMotorMovement {

	public float maxForwardSpeed = 10;
	public float maxSidewaysSpeed = 10;
	public float maxBackwardsSpeed = 10;
	public float maxGroundAcceleration = 10;
}
