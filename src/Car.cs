/*
 * Lets one player ride the car. Once Enterable makes its collider a trigger, the first object
 * tagged Player1 to Player4 to touch it sets the Animator's Moving flag and is moved to finalPos.
 * Start looks up the four players and the car's own components.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public Collider collider;
    /// <summary>
    /// Set by the first player who enters and never cleared, so later triggers do nothing.
    /// </summary>
    private bool entered;
    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
    public GameObject player4;
    /// <summary>
    /// Start never fills this in, so it must be assigned in the Inspector.
    /// </summary>
    public Transform finalPos;
    public Animator animator;

    // Use this for initialization
    void Start()
    {
        collider = GetComponent<Collider>();
        player1 = GameObject.FindGameObjectWithTag("Player1");
        player2 = GameObject.FindGameObjectWithTag("Player2");
        player3 = GameObject.FindGameObjectWithTag("Player3");
        player4 = GameObject.FindGameObjectWithTag("Player4");
        animator = GetComponent<Animator>();
    }

    public void Enterable()
    {
        // As a trigger, the collider lets players pass into it and raises OnTriggerEnter.
        collider.isTrigger = true;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player1" && !entered)
        {
            player1.SetActive(false);
            animator.SetBool("Moving", true); 
            player1.transform.position = finalPos.position;
            player1.SetActive(true);
            entered = true;
        }
        if (other.tag == "Player2" && !entered)
        {
            player2.SetActive(false);
            animator.SetBool("Moving", true);
            player2.transform.position = finalPos.position;
            player2.SetActive(true);
            entered = true;
        }
        if (other.tag == "Player3" && !entered)
        {
            player3.SetActive(false);
            animator.SetBool("Moving", true);
            player3.transform.position = finalPos.position;
            player3.SetActive(true);
            entered = true;
        }
        if (other.tag == "Player4" && !entered)
        {
            player4.SetActive(false);
            animator.SetBool("Moving", true);
            player4.transform.position = finalPos.position;
            player4.SetActive(true);
            entered = true;
        }

    }
}
