using UnityEngine;

public class MessageSender : MonoBehaviour {

	public GameObject target;
	public string message;

	/// <summary>
	/// Called by SpaceCharController when the player clicks this object; sends message to target.
	/// </summary>
	public void Clicked () {
		target.SendMessage (message);
	}
}
