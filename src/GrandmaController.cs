/*
 * Walks the grandma forward along her local z axis at 1.5 units per second once her scheduled
 * event fires, and replaces her with blood when the piano hits her.
 */
using UnityEngine;
using Assets._Scripts;
using Assets.Constants;
using System;

public class GrandmaController : MonoBehaviour
{
    Situation mySituation;

    bool moving;
    float x, y, z;
    public GameObject blood;

    void Awake()
    {
        this.mySituation = new Situation {
            Action = this.StartMoving,
            Name = "GmaStartMoving",
            SetOffTime = EventTimers.GmaStartWalkingEvent,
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

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name == "Piano")
        {
            Destroy(this.gameObject);
            // Still works after Destroy because Unity removes the object at the end of the frame,
            // so its position is still readable here.
            Instantiate(blood, gameObject.transform.position, blood.transform.rotation);
        }
    }

    public void StartMoving()
    {
        z = 1.5f;
        moving = true;
    }

    public Situation GetSituation()
    {
        return mySituation;
    }
}
