/*
 * Lets the player push a box while standing in its trigger, which animates the box and marks the
 * door's scripted opening as not firing.
 */
using UnityEngine;
using Assets._Scripts;

public class BoxScript: MonoBehaviour
{
    public PlayerController pc;
    public DoorController dc;

    Animator boxAnim;
    Interaction interaction;

	void Start () {
        boxAnim = gameObject.GetComponent<Animator>();
        this.interaction = new Interaction {
            Name="BoxInteraction",
            Repeatable=false,
            Offer="Push Box",
            Used=false,
            Work=this.MoveBox
        };
    }

    void Update () {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "Player")
        {
            print("Player interact with box");
            // The offer is withdrawn in OnTriggerExit, so it stays available only while the player
            // remains inside the trigger.
            pc.OfferInteraction(interaction);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name == "Player")
        {
            print("Player left box trigger");
            pc.CancelInteractionOffer(interaction);
        }
    }

    public void MoveBox()
    {
        // Only sets the moveBox Animator parameter; the code never moves the box's transform
        // itself.
        boxAnim.SetBool("moveBox", true);
        dc.BlockDoor();
    }
}
