/*
 * Builds the scripted event timeline. It gathers one Situation from each scene actor referenced by
 * the EventController and orders them by SetOffTime. It then returns them as a queue, which
 * EventController pops as its clock passes each time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets._Scripts
{
    public class EventFactory
    {
        private EventController ec;
        public EventFactory(EventController ec)
        {
            this.ec = ec;
        }

        public Queue<Situation> CreateEvents()
        {
            Queue<Situation> eventQueue = new Queue<Situation>();
            List<Situation> unsortedEventList = new List<Situation>();


            // Each actor builds its Situation in Awake, so it already exists when
            // EventController.Start calls this.
            unsortedEventList.Add(ec.Cat.GetSituation());
            unsortedEventList.Add(ec.Car.GetSituation());
            unsortedEventList.Add(ec.Door.GetSituation());
            unsortedEventList.Add(ec.Boy.GetSituation());
            unsortedEventList.Add(ec.Player.GetSituation());
            unsortedEventList.Add(ec.Girl.GetSituation());
            unsortedEventList.Add(ec.Piano.GetSituation());
            unsortedEventList.Add(ec.Gma.GetSituation());


            // Sorts ascending by SetOffTime so the earliest event sits at the queue head;
            // List.Sort is not stable, so events with equal times may come out in either order.
            unsortedEventList.Sort(delegate (Situation x, Situation y)
            {
                return x.SetOffTime.CompareTo(y.SetOffTime);
            });

            foreach (Situation sit in unsortedEventList)
            {
                eventQueue.Enqueue(sit);
            }

            return eventQueue;
        }
    }
}
