/*
 * Sells the player a fish: entering the stand's trigger offers a Buy a Fish interaction, and
 * leaving withdraws it. Taking the offer hands a new Fish to the player through GiveItem.
 */
using UnityEngine;
using Assets._Scripts;

public class FishstandController : MonoBehaviour
{
    // Trigger to notify player
    public PlayerController pc;
    Interaction interaction;

    public FishstandController()
    {
        // Created in the component's constructor, so it is in place before any trigger event
        // reaches the stand.
        this.interaction = new Interaction
        {
            Name = "Buy a Fish!",
            Offer = "Buy a Fish!",
            Work = this.GivePlayerAFish,
            Repeatable = false,
            Used = false
        };
    }

    void Start() {
	}

	void Update() {
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "Player")
        {
            print("Player entered trigger");
            pc.OfferInteraction(interaction);
        }
    }

    public void GivePlayerAFish()
    {
        pc.GiveItem(new Fish());
        print("GAVE A FISH");
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name == "Player")
        {
            print("Player left trigger");
            pc.CancelInteractionOffer(interaction);
        }
    }
}
