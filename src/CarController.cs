/*
 * Moves the car along its local x axis once its scheduled event fires. It coasts to a halt after
 * striking the cat, and it loads GameOver if it hits the player while still moving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets._Scripts;
using Assets.Constants;
using System;

public class CarController : MonoBehaviour, HasSituation
{
    public float x, y, z;

    public delegate void Action();
    private bool moving;
    private bool crashing;
	private Situation mySituation;

    void Awake()
    {
        this.mySituation = new Situation {
            Action = this.DriveForward,
            Name = "CarStartMoving",
            SetOffTime = EventTimers.CarStartDrivingEvent,
            Fires = true
        };
    }

    void Start () {
	}

	void Update () {
		if (moving) {
			transform.Translate (x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
		}
        if (crashing && moving)
        {
            // RollOut runs once per frame after the move, so the slowdown depends on frame rate
            // rather than elapsed time.
            RollOut();
        }
	}

    public void DriveForward()
    {
        x = 10;
		moving = true;
    }

    public void RollOut()
    {
        // Divides each component by 1.05 per call; starting from x = 10, it takes 95 calls before
        // every component is below 0.1 and the car stops.
        x = x /1.05f;
        y = y/1.05f;
        z = z / 1.05f;
        if (Math.Abs(x) < 0.1 && Math.Abs(y) < 0.1 && Math.Abs(z) < 0.1)
        {
            x = 0;
            y = 0;
            z = 0;
            moving = false;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        print(collision.collider.name);
        // Matches on the hit collider's root object name, so any child collider under the object
        // named cat counts.
        if (collision.collider.transform.root.name == "cat")
        {
            crashing = true;
        } else if(collision.collider.name == "Player" && moving){
            SceneManager.LoadScene("GameOver");
        }
    }

    public Situation GetSituation()
    {
        return mySituation;
    }
}
