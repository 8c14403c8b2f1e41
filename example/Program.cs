// The start, in the engine's place: builds and wires the scene in code (scenes are not written
// here), then runs frames for the input commands on standard input and prints a status line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Set by Build and read by Run and Status: the player object, and the camera that Run keeps on
	/// the player's position and that the look command turns.
	/// </summary>
	static GameObject player;
	static Camera view;

	/// <summary>
	/// Builds the scene once, then handles one command per line until ReadLine gives null at the
	/// end of input.
	/// </summary>
	public static void Main () {
		Build ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	/// <summary>
	/// Find gives the first active object with that name, and GetComponent gives its first
	/// component of type T. With no such object the call throws a NullReferenceException; with no
	/// such component it returns null.
	/// </summary>
	public static T Get<T> (string name) where T : Component {
		return GameObject.Find (name).GetComponent<T> ();
	}

	/// <summary>
	/// The GameObject constructor itself adds the object to Engine.scene, so objects made later
	/// come later in the scene.
	/// </summary>
	static GameObject Make (string name, float x, float y, float z) {
		GameObject o = new GameObject (name);
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	/// <summary>
	/// Physics.Raycast tests only colliders (radius 0.5 by default), so without one the object
	/// could never be aimed at. MessageSender relays message to every behaviour on target that has
	/// a method of that name.
	/// </summary>
	static GameObject Clickable (GameObject o, GameObject target, string message) {
		o.AddComponent<Collider> ();
		MessageSender sender = o.AddComponent<MessageSender> ();
		sender.target = target;
		sender.message = message;
		return o;
	}

	public static void Build () {
		// Clears the scene, coroutines, contacts, input and time first, so calling Build again, as
		// each test does, starts from frame 0 with only the objects made below.
		Engine.Clear ();
		OpenDoor door = Make ("door", 0, 0, 10).AddComponent<OpenDoor> ();
		door.doorHinge = door.gameObject.AddComponent<HingeJoint> ();
		door.prettyLight = door.gameObject.AddComponent<Light> ();
		// Light is not a MonoBehaviour, so this flag is only data here; Status prints it as the
		// door light.
		door.prettyLight.enabled = false;
		// Update runs in scene order: the button's glow clears before the player aims at it.
		GameObject doorButton = Clickable (Make ("doorButton", 0, 0, 3), door.gameObject, "OpenTheDoor");
		doorButton.AddComponent<Renderer> ();
		UseableItemGlow glow = doorButton.AddComponent<UseableItemGlow> ();
		glow.normalColor = new Color (1, 1, 1);
		glow.glowColor = new Color (1, 1, 0);

		player = Make ("Player", 0, 0, 0);
		player.tag = "Player";
		player.AddComponent<Collider> ();
		SpaceCharController controller = player.AddComponent<SpaceCharController> ();
		controller.rigidbody = player.AddComponent<Rigidbody> ();
		view = controller.mainCamera = Make ("camera", 0, 0, 0).AddComponent<Camera> ();
		UseHammer useHammer = player.AddComponent<UseHammer> ();
		useHammer.hammer = Make ("heldHammer", 0, 0, 0);
		// The held hammer and the worn shoes start inactive, so Find, Raycast and the frame loop
		// skip them until something activates them.
		useHammer.hammer.SetActive (false);
		useHammer.hammerController = useHammer.hammer.AddComponent<Animator> ();
		useHammer.hammerPrefab = Make ("droppedHammer", 0, 0, 0);
		useHammer.hammerPrefab.AddComponent<Collider> ();
		// The prefab stays inactive so nothing finds or updates it; Instantiate copies of it are
		// active and named droppedHammer(Clone), the name Status looks for.
		useHammer.hammerPrefab.SetActive (false);
		UseShoes useShoes = player.AddComponent<UseShoes> ();
		useShoes.shoes = Make ("wornShoes", 0, 0, 0);
		useShoes.shoes.SetActive (false);
		CharacterMotor motor = player.AddComponent<CharacterMotor> ();

		GameObject hammer = Make ("hammer", 3, 0, 0);
		hammer.AddComponent<HammerScript> ();
		// The hammer sends its message to itself, so it reaches the hammer's own behaviours; the
		// shoes below send theirs to the player's behaviours instead.
		Clickable (hammer, hammer, "GivePlayerHammer");
		Clickable (Make ("shoes", -3, 0, 0), player, "ActivateShoes");
		GameObject crate = Make ("crate", 0, 3, 0);
		crate.AddComponent<Collider> ();
		crate.AddComponent<ReceiveHammerDamage> ();
		GameObject steroids = Make ("steroids", 0, -3, 0);
		// A trigger: when another collider comes to overlap it, the frame loop sends
		// OnTriggerEnter to both objects instead of OnCollisionEnter.
		steroids.AddComponent<Collider> ().isTrigger = true;
		steroids.AddComponent<steroidScript> ().motor = motor;

		GameObject capsule = Make ("capsule", 0, 50, 0);
		ReleaseCapsuleController release = capsule.AddComponent<ReleaseCapsuleController> ();
		release.ourRigidbody = capsule.AddComponent<Rigidbody> ();
		release.ourJoint = capsule.AddComponent<FixedJoint> ();
		release.connectingCapsuleRigidbody = Make ("station", 0, 60, 0).AddComponent<Rigidbody> ();
		release.lightFlasher = capsule.AddComponent<FlashLights> ();
		release.lightFlasher.lights = new [] { Make ("lamp1", 1, 50, 0).AddComponent<Light> (), Make ("lamp2", -1, 50, 0).AddComponent<Light> () };
		foreach (Light lamp in release.lightFlasher.lights)
			lamp.enabled = false;
		Clickable (Make ("capsuleButton", 3, 0, 3), capsule, "DetachCapsule");

		GameObject car = Make ("car", -3, 0, 3);
		car.AddComponent<Collider> ();
		car.AddComponent<Animator> ();
		car.AddComponent<Car> ().finalPos = Make ("finalPos", -20, 0, 3).transform;
		Clickable (Make ("carButton", 0, 3, 3), car, "Enterable");
		// Four more colliders, named and tagged Player1 to Player4, stand at x 10 and z 2, 4, 6
		// and 8. They stay clear of the other colliders, which overlap only when their centres are
		// less than 1 apart.
		for (int i = 1; i <= 4; i++) {
			GameObject other = Make ("Player" + i, 10, 0, 2 * i);
			other.tag = "Player" + i;
			other.AddComponent<Collider> ();
		}

		// It has no collider, so Raycast can never return it.
		UseableItemGlow2D glow2D = Make ("sprite", 0, 0, -10).AddComponent<UseableItemGlow2D> ();
		glow2D.spriteRenderer = glow2D.gameObject.AddComponent<SpriteRenderer> ();
		glow2D.glowColor = new Color (1, 1, 0);
	}

	static float Number (string text) {
		// Invariant culture makes the dot the decimal mark on any system. Text that is not a
		// number throws, and Run catches that.
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	/// <summary>Handles one command line, runs its frames and prints the status.</summary>
	public static void Run (string line) {
		// Runs of spaces give no empty words. A blank line gives no words at all, so word[0]
		// throws inside the try and the line is skipped.
		string[] word = line.Split (new [] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Every command but wait runs one frame.
		float seconds = Engine.step;
		try {
			// Null when there is no second word or no active object by that name; look and put
			// then throw inside the try.
			GameObject named = word.Length > 1 ? GameObject.Find (word [1]) : null;
			switch (word [0]) {
			// Turns only the camera, to the unit vector from the player to the target. A target at
			// the player's own position gives a zero vector, which normalized returns unchanged.
			case "look": view.transform.forward = (named.transform.position - player.transform.position).normalized; break;
			// Down is cleared at the end of every frame, so a click or press counts only in the
			// first frame of this command.
			case "click": Input.down.Add (0); break;
			case "rclick": Input.down.Add (1); break;
			case "press": Input.down.Add (word [1]); break;
			// Held buttons and axis values stay set across commands until release or another axis
			// command changes them.
			case "hold": Input.held.Add (word [1]); break;
			case "release": Input.held.Remove (word [1]); break;
			case "axis": Input.axes [word [1]] = Number (word [2]); break;
			case "put": named.transform.position = new Vector3 (Number (word [2]), Number (word [3]), Number (word [4])); break;
			case "wait": seconds = Number (word [1]); break;
			default: throw new FormatException ();
			}
		} catch (Exception) {
			Console.WriteLine ("skipped, not a command or no such object: " + line);
			return;
		}
		// Rounded to whole frames of 0.02 seconds, with at least one. For example, wait 0.5 gives
		// 25 frames, wait 7.9 gives 395, and wait 0.001 still gives 1.
		int frames = (int)Math.Max (1, Math.Round (seconds / Engine.step));
		for (int i = 0; i < frames; i++) {
			// Puts the camera on the player before each frame, so it follows the player's
			// rigidbody motion.
			view.transform.position = player.transform.position;
			Engine.Frame ();
		}
		Status ();
	}

	static void Status () {
		OpenDoor door = Get<OpenDoor> ("door");
		UseHammer useHammer = Get<UseHammer> ("Player");
		ReleaseCapsuleController release = Get<ReleaseCapsuleController> ("capsule");
		Car car = Get<Car> ("car");
		// Only names that Find still returns are listed, so destroyed or inactive pickups drop out
		// of the in-scene list.
		string[] pickups = { "hammer", "shoes", "steroids", "crate", "droppedHammer(Clone)" };
		Console.WriteLine ("t={0:F2} pos={1} vel={2} drag={3} cursorLocked={4} | door motor={5} light={6} | hammer held={7} swing={8} | shoes on={9} | forwardSpeed={10:F2}"
			+ " | lights on={11} capsule joint={12} vel={13} | car trigger={14} Moving={15} | in scene: {16}",
			Time.time, player.transform.position, player.rigidbody.velocity, player.rigidbody.drag, Screen.lockCursor,
			door.doorHinge.useMotor, door.prettyLight.enabled, useHammer.hammerActive, useHammer.hammerController.GetBool ("playSwing"),
			Get<UseShoes> ("Player").shoesActive, Get<CharacterMotor> ("Player").movement.maxForwardSpeed,
			release.lightFlasher.lights [0].enabled, release.GetComponent<FixedJoint> () != null, release.ourRigidbody.velocity,
			car.collider.isTrigger, car.animator.GetBool ("Moving"), string.Join (" ", pickups.Where (n => GameObject.Find (n) != null)));
	}
}
