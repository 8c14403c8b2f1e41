/*
 * Xunit tests drive the scene that Program builds through the same text commands as standard
 * input, then read component state directly. The constructor calls Build, which resets the static
 * engine, so each test starts at time 0 in a fresh scene. Do feeds lines to Run in order, and each
 * line advances at least one frame and prints the status. Push measures the change in the player's
 * velocity across one command and the command that undoes it.
 */
using UnityEngine;
using Xunit;
using static Program;

// The engine's state is static: one test at a time, each from a newly built scene.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests {

	public JobTests () {
		Build ();
	}

	static void Do (params string[] lines) {
		foreach (string line in lines)
			Run (line);
	}

	/// <summary>
	/// Each command runs one frame, so the change covers a frame with the input on and a frame
	/// after it is turned off.
	/// </summary>
	static Vector3 Push (string on, string off) {
		Rigidbody body = Get<Rigidbody> ("Player");
		Vector3 before = body.velocity;
		Do (on, off);
		return body.velocity - before;
	}

	[Fact]
	public void FlightPushesEachWayAndZeroSetsDrag () {
		// The first frame runs Start on every behaviour before the cursor lock is checked.
		Do ("wait 0.02");
		Assert.True (Screen.lockCursor);
		// Each pair checks one direction: the change must take the input's sign, with Vertical on
		// z, Horizontal on x, and the Jump and Down buttons on y.
		Assert.True (Push ("axis Vertical 1", "axis Vertical 0").z > 0);
		Assert.True (Push ("axis Vertical -1", "axis Vertical 0").z < 0);
		Assert.True (Push ("axis Horizontal 1", "axis Horizontal 0").x > 0);
		Assert.True (Push ("axis Horizontal -1", "axis Horizontal 0").x < 0);
		Assert.True (Push ("hold Jump", "release Jump").y > 0);
		Assert.True (Push ("hold Down", "release Down").y < 0);
		Do ("hold Zero");
		Assert.Equal (5f, Get<Rigidbody> ("Player").drag);
		Do ("release Zero");
		Assert.Equal (0f, Get<Rigidbody> ("Player").drag);
	}

	[Fact]
	public void ClickReachesOnlyTheNearestSenderWithinDistance () {
		HingeJoint hinge = Get<OpenDoor> ("door").doorHinge;
		// Looking at the crate at (0,3,0) aims along (0,1,0). The ray enters the crate's sphere at
		// 2.5 and the moved button's at 3.5, so the crate is the nearer hit and the click never
		// reaches the button.
		Do ("put doorButton 0 4 0", "look crate", "click");
		Assert.False (hinge.useMotor);
		// The camera keeps facing (0,0,1). At z 6 the ray enters the button's sphere at 5.5, and
		// at z 4.6 it enters at 4.1, so these assertions place the click range between those two
		// distances.
		Do ("put doorButton 0 0 6", "look doorButton", "click");
		Assert.False (hinge.useMotor);
		Do ("put doorButton 0 0 4.6", "click");
		Assert.True (hinge.useMotor);
	}

	[Fact]
	public void AimedItemGlowsOnlyWhileAimedAt () {
		UseableItemGlow glow = Get<UseableItemGlow> ("doorButton");
		Material material = Get<Renderer> ("doorButton").material;
		Do ("look doorButton");
		Assert.Equal ("Custom/GlowOutlineBumped", material.shader.name);
		Assert.Equal (glow.glowColor, material.GetColor ("_OutlineColor"));
		Do ("look hammer");
		Assert.Equal (glow.normalColor, material.GetColor ("_OutlineColor"));
	}

	[Fact]
	public void SpriteHighlightLastsOneFrame () {
		SpriteRenderer sprite = Get<SpriteRenderer> ("sprite");
		UseableItemGlow2D glow = Get<UseableItemGlow2D> ("sprite");
		sprite.color = new Color (1, 0, 0);
		// Highlight is called between frames, after Start has run. The next frame must restore the
		// red set before it, not the renderer's starting white.
		Do ("wait 0.02");
		glow.Highlight ();
		Assert.Equal (glow.glowColor, sprite.color);
		Do ("wait 0.02");
		Assert.Equal (new Color (1, 0, 0), sprite.color);
	}

	[Fact]
	public void DoorButtonOpensTheDoor () {
		OpenDoor door = Get<OpenDoor> ("door");
		Do ("look doorButton", "click");
		Assert.True (door.doorHinge.useMotor);
		Assert.True (door.prettyLight.enabled);
	}

	[Fact]
	public void HammerPickupGoesToThePlayer () {
		Do ("look hammer", "click");
		Assert.True (Get<UseHammer> ("Player").hammerActive);
		Assert.True (Get<UseHammer> ("Player").hammer.activeSelf);
		Assert.Null (GameObject.Find ("hammer"));
	}

	[Fact]
	public void HeldHammerSwingsAndDrops () {
		UseHammer useHammer = Get<UseHammer> ("Player");
		// With no hammer held, right click and Drop must change nothing.
		Do ("rclick", "press Drop");
		Assert.False (useHammer.hammerController.GetBool ("playSwing"));
		Assert.Null (GameObject.Find ("droppedHammer(Clone)"));
		// The hammer is picked up on the click frame and swung on the next; 0.5 seconds (25
		// frames) later the swing flag must be off.
		Do ("look hammer", "click", "rclick");
		Assert.True (useHammer.hammerController.GetBool ("playSwing"));
		Do ("wait 0.5");
		Assert.False (useHammer.hammerController.GetBool ("playSwing"));
		Do ("press Drop");
		Assert.False (useHammer.hammer.activeSelf);
		Assert.Equal (1f, GameObject.Find ("droppedHammer(Clone)").transform.position.z);
	}

	[Fact]
	public void HammerHitBreaksTheCrate () {
		// The centres are 0.8 apart, less than the 1 that the two 0.5 radii add up to, so the
		// frame after the move sends OnCollisionEnter to the player and the crate.
		Do ("put crate 0 0 0.8");
		Assert.Null (GameObject.Find ("crate"));
	}

	[Fact]
	public void ShoesPickupPutsShoesOn () {
		Do ("look shoes", "click");
		Assert.True (Get<UseShoes> ("Player").shoesActive);
		Assert.True (Get<UseShoes> ("Player").shoes.activeSelf);
	}

	[Fact]
	public void SteroidsBoostOnlyThePlayer () {
		CharacterMotorMovement movement = Get<CharacterMotor> ("Player").movement;
		// Player1 is tagged Player1, not Player; its touch on the steroids must leave the speeds
		// at 10.
		Do ("put Player1 0 -3 0");
		Assert.Equal (10f, movement.maxForwardSpeed);
		Do ("put steroids 0 0 0.5");
		// 12 is 1.2 times the motor's starting value of 10.
		Assert.Equal (12f, movement.maxForwardSpeed, 0.001f);
		Assert.Equal (12f, movement.maxSidewaysSpeed, 0.001f);
		Assert.Equal (12f, movement.maxBackwardsSpeed, 0.001f);
		Assert.Equal (12f, movement.maxGroundAcceleration, 0.001f);
		Assert.Null (GameObject.Find ("steroids"));
	}

	[Fact]
	public void LightsFlashUntilEnded () {
		FlashLights flasher = Get<FlashLights> ("capsule");
		Do ("look capsuleButton", "click", "wait 1");
		Assert.True (flasher.lights [0].enabled && flasher.lights [1].enabled);
		Do ("wait 2");
		Assert.False (flasher.lights [0].enabled);
		Do ("wait 2");
		Assert.True (flasher.lights [0].enabled);
		flasher.EndFlashing ();
		Assert.False (flasher.lights [0].enabled);
		Do ("wait 4");
		Assert.False (flasher.lights [0].enabled);
	}

	[Fact]
	public void CapsuleReleasePushesOnlyBetweenEightAndNineSeconds () {
		FlashLights flasher = Get<FlashLights> ("capsule");
		Rigidbody capsule = Get<Rigidbody> ("capsule");
		// The click is handled on the frame at time 0.02. The last frame of wait 7.9 is at 7.92
		// and that of wait 0.5 at 8.42, which brackets eight seconds after the click.
		Do ("look capsuleButton", "click");
		Assert.Null (Get<FixedJoint> ("capsule"));
		Assert.True (flasher.flashing);
		Do ("wait 7.9");
		Assert.Equal (0f, capsule.velocity.y);
		Do ("wait 0.5");
		Assert.True (capsule.velocity.y > 0);
		Assert.True (Get<Rigidbody> ("station").velocity.x > 0);
		Do ("wait 1");
		float pushed = capsule.velocity.y;
		Do ("wait 8");
		Assert.Equal (pushed, capsule.velocity.y);
		Assert.False (flasher.flashing || flasher.lights [0].enabled);
		// The camera still faces capsuleButton, so this click reaches the button again.
		Do ("click", "wait 1");
		Assert.False (flasher.flashing);
	}

	[Fact]
	public void CarTakesOnlyTheFirstPlayerOnceEnterable () {
		Animator animator = Get<Animator> ("car");
		Do ("put Player1 -3 0 3");
		Assert.Equal (-3f, GameObject.Find ("Player1").transform.position.x);
		Assert.False (animator.GetBool ("Moving"));
		// Player2 is moved into the car only after carButton makes it enterable, and it must end
		// at finalPos, x -20.
		Do ("look carButton", "click", "put Player2 -3 0 3");
		Assert.Equal (-20f, GameObject.Find ("Player2").transform.position.x);
		Assert.True (animator.GetBool ("Moving"));
		Do ("put Player3 -3 0 3");
		Assert.Equal (-3f, GameObject.Find ("Player3").transform.position.x);
	}
}
