using UnityEngine;
using System.Collections;

public class UseHammer : MonoBehaviour {

	public GameObject hammer;
	private bool swingingHammer;
	public HingeJoint hammerJoint;
	public float hammerSwingTime = 0.5f;
	public Animation hammerSwing;
	public Animator hammerController;
	public GameObject hammerPrefab;
	public float explosionForce = 5;

	public bool hammerActive = false;

	/// <summary>
	/// Shows the held hammer and allows swinging and dropping in Update.
	/// </summary>
	public void ActivateHammer(){
		hammer.SetActive (true);
		hammerActive = true;

	}

	public void RemoveHammer(){
		hammer.SetActive (false);
		hammerActive = false;

		// The dropped hammer is spawned one unit along world z from the player, with no rotation.
		Instantiate (hammerPrefab, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z + 1), Quaternion.identity);
	}

	void FixedUpdate(){
		if (swingingHammer == true) {
		}
	}

	void Update () {
	


		// Input is read only while the hammer is held.
		if (hammerActive == true) {
						// The swinging flag blocks starting a second swing while one runs.
						if (Input.GetMouseButtonDown (1) && swingingHammer == false) {
								StartCoroutine (SwingHammer ());
						}

			if(Input.GetButtonDown("Drop")){
				RemoveHammer();
				
			}

				}

	}

	/// <summary>
	/// The swing bool stays set for hammerSwingTime, and no second swing starts meanwhile.
	/// </summary>
	IEnumerator SwingHammer(){
		//set animation

		swingingHammer = true;

		hammerController.SetBool ("playSwing", true);

		yield return new WaitForSeconds (hammerSwingTime);

		hammerController.SetBool ("playSwing", false);


		swingingHammer = false;

		yield return null;

	}

	// Use this for initialization
	void Start () {

	}

	void OnCollisionEnter(Collision col){

		ReceiveHammerDamage otherObject = col.gameObject.GetComponent<ReceiveHammerDamage> ();

		if(otherObject != null){
			otherObject.ReceivedDamage();
		}

		// hitSomething is set and cleared in the same call.
		hammerController.SetBool ("hitSomething", true);

		if (col.gameObject.rigidbody != null) {

			// Pushes the hit body outward from the hammer's holder with radius 2 and strength
			// explosionForce.
			col.gameObject.rigidbody.AddExplosionForce (explosionForce, transform.position, 2);
		}

		hammerController.SetBool ("hitSomething", false);


	}

}
