/*
 * Owns the glass door. A scheduled event plays its opening animation, and BlockDoor marks that
 * event as not firing. BreakDoor hides the intact door and releases the broken shards to physics.
 */
using UnityEngine;
using Assets._Scripts;
using Assets.Constants;

public class DoorController : MonoBehaviour, HasSituation {

    Animator doorAnim;
    public GameObject wholeGlassDoor;
    public GameObject brokenGlassDoor;
    Rigidbody[] brokenGlassPieces;

    private Situation mySituation;
    void Awake()
    {
        this.mySituation = new Situation {
            Action = this.OpenDoor,
            Name = "OpenDoorEvent",
            SetOffTime = EventTimers.DoorStartOpeningEvent,
            Fires = true
        };
    }

    void Start () {
        doorAnim = gameObject.GetComponent<Animator>();
    }

    void Update () {
    }

    public void OpenDoor()
    {
        doorAnim.SetBool("doorHit", true);
    }

    public void BreakDoor()
    {
        wholeGlassDoor.SetActive(false);
        // Collected at break time; GetComponentsInChildren skips inactive children by default, so
        // only active shards are released.
        brokenGlassPieces = brokenGlassDoor.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in brokenGlassPieces)
        {
            // Turning gravity on and kinematic mode off hands each shard's motion to the physics
            // engine.
            rb.useGravity = true;
            rb.isKinematic = false;
        }
    }

    public Situation GetSituation()
    {
        return mySituation;
    }

    public void BlockDoor()
    {
        mySituation.Fires = false;
    }
}
