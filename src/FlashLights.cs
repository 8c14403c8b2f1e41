/*
 * Blinks every light in lights: each coroutine pass turns them all on, waits flashDelay seconds,
 * turns them off, waits again and starts a new pass while flashing is true.
 */
using UnityEngine;
using System.Collections;

public class FlashLights : MonoBehaviour {

	public Light[] lights;
	public bool flashing;
	public float flashDelay = 2f;

	public void BeginFlashing(){
		flashing = true;
		StartCoroutine(FlashSequence());
	}

	public IEnumerator FlashSequence(){
		for(int i = 0; i < lights.Length; i++){
			lights [i].enabled = true;
		}

		yield return new WaitForSeconds (flashDelay);

		for(int i = 0; i < lights.Length; i++){
			lights[i].enabled = false;
		}

		yield return new WaitForSeconds (flashDelay);

		if (flashing) {
			StartCoroutine (FlashSequence ());
		}
		
		yield break;
	}

	public void EndFlashing(){
		flashing = false;
		for(int i = 0; i < lights.Length; i++){
			lights [i].enabled = false;
		}
		// Stopping coroutines cancels the pending wait at once, so no pass runs on after the
		// lights are switched off.
		StopAllCoroutines ();
	}
}
