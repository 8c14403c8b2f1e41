/*
 * Separates a capsule once: DetachCapsule destroys the fixed joint, then a coroutine starts the
 * flasher, waits 8 seconds, lets FixedUpdate push both rigidbodies for 1 second, waits 8 more and
 * stops flashing.
 */
using UnityEngine;
using System.Collections;

public class ReleaseCapsuleController : MonoBehaviour {

	public FixedJoint ourJoint;
	public Rigidbody ourRigidbody;
	public Rigidbody connectingCapsuleRigidbody;
	public Vector3 directionApplied = new Vector3(0, 7, 0);
	public Vector3 connectingRigidbodyForceDirection = new Vector3(7, 0, 0);
	bool applyingForce;
	public FlashLights lightFlasher;
	bool activated = false;

	void FixedUpdate(){

		if (applyingForce == true) {
			print ("applying force");
			// Impulses are added on every physics step while the flag is set, so the total push
			// grows with the number of steps in that one second.
			ourRigidbody.AddRelativeForce (directionApplied, ForceMode.Impulse);
			connectingCapsuleRigidbody.AddRelativeForce (connectingRigidbodyForceDirection, ForceMode.Impulse);
		}
	}

	public void DetachCapsule(){
		if (activated == false) {
			activated = true;
			
			Destroy (ourJoint);
			
			StartCoroutine (DelayThenSeperate ());
		}
	}

	public IEnumerator DelayThenSeperate(){
		
		lightFlasher.BeginFlashing ();
		
		yield return new WaitForSeconds(8);
		
		applyingForce = true;
		
		yield return new WaitForSeconds (1);
		
		applyingForce = false;
		
		yield return new WaitForSeconds(8);
		
		lightFlasher.EndFlashing ();

	}
}
