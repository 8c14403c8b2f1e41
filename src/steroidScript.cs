/*
 * Speed pickup: when a collider tagged Player enters its trigger, it destroys itself and scales
 * motor's speed limits and ground acceleration by its factors.
 */
using UnityEngine;

public class steroidScript : MonoBehaviour {

	public GameObject player;
	public CharacterMotor motor;
	public float changeMaxForwardSpeed = 1.2f;
	public float changeMaxSidewaysSpeed = 1.2f;
	public float changeMaxBackwardSpeed = 1.2f;
	public float changeMaxGroundAcceleration = 1.2f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void GivePlayerSteroids(){
		// Destroy takes effect at the end of the frame, so the lines below still run; for example
		// maxForwardSpeed 10 becomes 12 with the default 1.2.
		Destroy (gameObject);
		 
		motor.movement.maxForwardSpeed = motor.movement.maxForwardSpeed * changeMaxForwardSpeed;
		motor.movement.maxSidewaysSpeed = motor.movement.maxSidewaysSpeed * changeMaxSidewaysSpeed;
		motor.movement.maxBackwardsSpeed = motor.movement.maxBackwardsSpeed * changeMaxBackwardSpeed;
		motor.movement.maxGroundAcceleration = motor.movement.maxGroundAcceleration * changeMaxGroundAcceleration;
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			GivePlayerSteroids();
		}
	}
}
