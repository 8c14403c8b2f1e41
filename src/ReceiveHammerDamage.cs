using UnityEngine;

public class ReceiveHammerDamage : MonoBehaviour {

	/// <summary>
	/// Called by UseHammer on a hit; the hammer breaks this object.
	/// </summary>
	public void ReceivedDamage () {
		Destroy (gameObject);
	}
}
