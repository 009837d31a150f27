/*
 * Runs the scripted timeline. At Start it takes the time-ordered situation queue from
 * EventFactory, then counts elapsed seconds and releases due events from the queue head.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets._Scripts;
using Player;

public class EventController : MonoBehaviour
{
    float timer;

    public List<HasSituation> Situations;

    public CarController Car;
    public PianoController Piano;
    public BoyController Boy;
    public CatController Cat;
    public DoorController Door;
    public GrandmaController Gma;
    public GirlController Girl;
    public PlayerMovement Player;


    Queue<Situation> scriptedEvents;
    void Start()
    {
        scriptedEvents = new Queue<Situation>();

        EventFactory ef = new EventFactory(this);
        scriptedEvents = ef.CreateEvents();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // At most one event leaves per frame, and the test is strictly greater, so several events
        // due at the same time run on consecutive frames.
        if (scriptedEvents.Count > 0 && timer > scriptedEvents.Peek().SetOffTime)
        {
            Situation s = scriptedEvents.Dequeue();
            print(s.Name);
            // A situation with Fires cleared is still dequeued and logged, but its Action does not
            // run.
            if (s.Fires)
            {
                s.Action();
            }
        }
    }

}
