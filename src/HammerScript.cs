/*
 * Hammer pickup: GivePlayerHammer enables the hammer through the UseHammer component of the object
 * tagged Player, found in Start, then destroys the pickup.
 */
using UnityEngine;

public class HammerScript : MonoBehaviour {

	public GameObject player;
	public UseHammer useHammer;

	// Use this for initialization
	void Start () {
		useHammer = GameObject.FindGameObjectWithTag ("Player").GetComponent<UseHammer> ();
	}

	public void GivePlayerHammer(){
		useHammer.ActivateHammer ();
		Destroy (gameObject);
	}
}
