using UnityEngine;

public class UseShoes : MonoBehaviour {

	public GameObject shoes;

	public bool shoesActive = false;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Shows the shoes and marks them active; nothing here clears them.
	/// </summary>
	public void ActivateShoes(){
		shoes.SetActive (true);
		shoesActive = true;
	}
}
