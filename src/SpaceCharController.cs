/*
 * Rigidbody movement plus look-at interaction. Update casts a ray along the camera's forward
 * direction up to distance: on a left click it calls Clicked on any MessageSender it hits, and
 * every frame it calls Highlight on any UseableItemGlow it hits. FixedUpdate turns axis and button
 * input into impulses along the body's local axes, and holding Zero raises drag to dragForce to
 * slow the body.
 */
using UnityEngine;

public class SpaceCharController : MonoBehaviour {

    public static Vector3 moveVector { get; set; }
    public float verticalVelocty { get; set; }

    public Rigidbody rigidbody;
	public float gravity;
	public float upSpeed = 2;
	public float downSpeed = 2;
	public float speed = 2;
	public float terminalVelocity = 30;

	public float incrementForward = 0.5f;
	public float incrementRight = 0.5f;
	public float incrementLeft = -0.5f;
	public float incrementBack = -0.5f;
	public float incrementUp = 0.5f;
	public float incrementDown = -0.5f;

	public float rotateForward = 0.5f;
	public float rotateBack = -0.5f;
	public float dragForce = 5f;

	public float distance = 5;
	
	public Camera mainCamera;

  public void Start()
    {
        Screen.lockCursor = true;  
    }

    public void Update()
    {
        

        if (Input.GetMouseButtonDown(0))
        {
            Screen.lockCursor = true;

            Ray clickRay = new Ray (mainCamera.transform.position, mainCamera.transform.forward);
            
            RaycastHit hit;
            if(Physics.Raycast(clickRay, out hit, distance))
            {
                print (hit.collider.gameObject.name);

                MessageSender ourSender = hit.collider.gameObject.GetComponent<MessageSender>();

                if(ourSender != null){
                    ourSender.Clicked();
                }
            }
         
        }

        // Runs every frame, independent of clicks; only the first collider within distance along
        // the camera's forward direction is checked.
        Ray highlightRay = new Ray(mainCamera.transform.position, mainCamera.transform.forward);
        RaycastHit info;
        if (Physics.Raycast(highlightRay, out info, distance))
        {
            UseableItemGlow ourItem = info.collider.gameObject.GetComponent<UseableItemGlow>();

            if (ourItem != null)
            {
                ourItem.Highlight();
            }
        }

    }
    public void FixedUpdate()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {
        }


		// Each axis is tested by sign only, so a partial tilt gives the same impulse as a full
		// press; for example Vertical 0.3 still adds incrementForward, 0.5 along local z, on each
		// physics step.
		if (Input.GetAxis ("Vertical") > 0) {
			rigidbody.AddRelativeForce(0, 0, incrementForward, ForceMode.Impulse);
		}

		if (Input.GetAxis ("Vertical") < 0) {
			rigidbody.AddRelativeForce(0, 0, incrementBack, ForceMode.Impulse);
		}

		if(Input.GetAxis("Horizontal") > 0){
			rigidbody.AddRelativeForce(incrementRight, 0, 0, ForceMode.Impulse);
		}
		
		if(Input.GetAxis("Horizontal") < 0){
			rigidbody.AddRelativeForce(incrementLeft, 0, 0, ForceMode.Impulse);
		}
		
		// Jump adds incrementUp and Down adds incrementDown along y; with the defaults of 0.5 and
		// -0.5 Jump pushes upward and Down downward.
		if (Input.GetButton ("Jump")) {
			rigidbody.AddRelativeForce(0, incrementUp, 0, ForceMode.Impulse);
		}

		if (Input.GetButton ("Down")) {
			rigidbody.AddRelativeForce (0, incrementDown, 0, ForceMode.Impulse);
				}

		// Drag equals dragForce only while Zero is held and is reset to 0 otherwise, so with no
		// input the body keeps drifting.
		if (Input.GetButton ("Zero")) {
			rigidbody.drag = dragForce;
			}
		else
			{
			rigidbody.drag = 0;
			}
	}


}
