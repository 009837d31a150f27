/*
 * Sends the girl to fetch the cat. At Start a path to the cat's starting spot is queued on her
 * NPCMovement, and her scheduled event starts her walking. When she touches the cat it is picked
 * up and two more path legs are queued to carry it onward.
 */
using System.Collections.Generic;
using Assets._Scripts;
using PathFinding;
using UnityEngine;

public class GirlController : MonoBehaviour, HasSituation
{
    public CatController cat;

    private NPCMovement movementScript;
    private Situation mySituation;
    private Animator myAnimation;
    private List<GeneratePath> myPaths;
    private Vector3 originalCatPosition;

    void Awake()
    {
        this.mySituation = new Situation {
            Action = this.StartMoving,
            Fires = true,
            Name = "GirlStartMoving",
            SetOffTime = Assets.Constants.EventTimers.GirlStartMoving
        };
    }

    void Start() {
        this.movementScript = this.GetComponent<NPCMovement>();

        // Generate path
        GeneratePath path = new GeneratePath(this.transform.position, cat.transform.position);
        // Kept because the follow-up legs start here, where the first path ends, even if the cat
        // has walked off since.
        this.originalCatPosition = cat.transform.position;

        this.movementScript.Paths.Enqueue(path.GetPath());
        this.movementScript.InitPath(false);
        this.movementScript.GrantImmortality();

        // animation
        myAnimation = GetComponent<Animator>();
    }

    void Update() {
		
	}

    public void StartMoving()
    {
        print("WE START MOVING NAO");
        movementScript.StartMovement();
    }

    public Situation GetSituation()
    {
        return mySituation;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Compares names rather than references, so any collider whose object shares the cat's
        // name triggers the pickup.
        if (other.name == cat.name)
        {
            cat.PickUp();

            // Generate path
            this.movementScript.Paths.Enqueue(new GeneratePath(this.originalCatPosition, new Vector3(-7.91f, 0f, 49.32f)).GetPath());
            this.movementScript.Paths.Enqueue(new GeneratePath(new Vector3(-7.91f, 0f, 49.32f), new Vector3(-3.742f, -0.623f, 73.623f)).GetPath());
        }
    }

}
