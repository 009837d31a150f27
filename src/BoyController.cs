/*
 * Drives the boy: when his scheduled event fires he walks along his local z axis at two units per
 * second, and on hitting the glass door he stops and shatters it.
 */
using UnityEngine;
using Assets._Scripts;
using Assets.Constants;

public class BoyController : MonoBehaviour, HasSituation
{
    public DoorController dc;

    private float x, y, z;
    private bool moving;
    private Situation mySituation;

    void Awake()
    {
        // Built in Awake so it exists before EventController.Start collects it through
        // EventFactory.
        this.mySituation = new Situation {
            Action = this.WalkForward,
            Name = "BoyWalkForward",
            SetOffTime = EventTimers.BoyStartWalkingEvent,
            Fires = true
        };
    }

	void Start () {
	}

	void Update () {
        if (moving)
        {
            transform.Translate(x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
        }
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.name == "Glass_door")
        {
            print("Boy dead");
            // Only the speed is zeroed; moving stays true, so Update keeps translating by zero.
            z = 0;
            dc.BreakDoor();
        }
    }

    public void WalkForward()
    {
        z = 2;
        moving = true;
    }

    public Situation GetSituation()
    {
        return mySituation;
    }

}
