/*
 * Controls the cat. A scheduled event starts it walking forward with its walk animation, and a car
 * collision stops it, spawns blood and disables a pathfinding grid node. A player carrying a Fish
 * can feed it, which marks its scheduled walk as not firing. GirlController calls PickUp when she
 * reaches it.
 */
using UnityEngine;
using Assets._Scripts;
using Global;
using Assets.Constants;
using PathFinding;

public class CatController : MonoBehaviour, HasSituation
{
    public float x, y, z;

    private bool moving;
    private Situation mySituation;
    private Interaction interaction;
    public PlayerController pc;

    private Animator catAnim;
    public GameObject blood;

    void Awake()
    {
        this.mySituation = new Situation {
            Action = this.StartMoving,
            Name = "CatStartMoving",
            SetOffTime = EventTimers.CatStartWalkingEvent,
            Fires = true
        };
    }

	void Start () {
        this.interaction = new Interaction
        {
            Name = "CatInteraction",
            Repeatable = false,
            Offer = "Feed cat",
            Used = false,
            Work = this.EatFish
        };
        catAnim = gameObject.GetComponent<Animator>();
    }

	void Update () {
		if (moving) {
			transform.Translate (x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
		}
	}

    public void StartMoving()
    {
        // Speed is 1.5 units per second along the cat's local z axis, applied each frame in
        // Update.
        z = 1.5f;
        catAnim.SetBool("catWalk", true);
        moving = true;
        
    }

    public void StopMoving()
    {
        x = 0;
        y = 0;
        z = 0;
        moving = false;
        catAnim.SetBool("catWalk", false);
    }

    public void PickUp()
    {
        // Unlike StopMoving, this keeps x, y and z as they are; only the translation and the walk
        // animation stop.
        moving = false;
        catAnim.SetBool("catWalk", false);
    }

    void OnCollisionEnter(Collision collision)
    {
        print(collision.collider.name);
        if (collision.collider.name == "Car")
        {
            // The grid node point and the blood position are fixed world coordinates, not taken
            // from where the cat actually is.
            GenerateGrid.GetInstance().disableClosestNode(new Vector3(-8.35f, 0.8f, 26.5f));
            Instantiate(blood, new Vector3(-5, -1, 11), blood.transform.rotation);
            StopMoving();
        }
    }

    public Situation GetSituation()
    {
        return mySituation;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "Player")
        {
            print("Player entered cat trigger zone");
            // The item is checked only on entry, so a player who gets the fish while already
            // inside gets no offer until they leave and re-enter.
            if(pc.item is Fish)
            {
                print("Player can interact with cat");
                pc.OfferInteraction(interaction);
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name == "Player")
        {
            print("Player left cat trigger");
            pc.CancelInteractionOffer(interaction);
        }
    }

    void EatFish()
    {
        catAnim.SetBool("eating", true);
        print("Cat eating fishy");
        mySituation.Fires = false;
    }
}
