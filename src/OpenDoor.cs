/*
 * Opens a door by switching on its hinge motor and turning on a light.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour {

	public HingeJoint doorHinge;
	public Light prettyLight;

	public void OpenTheDoor(){
		doorHinge.useMotor = true;
		
		prettyLight.enabled = true;
	}
}
