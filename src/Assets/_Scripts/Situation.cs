/*
 * Plain data holder for a named event: a set-off time, a flag saying whether it fires, and a
 * parameterless callback.
 */
using System;

namespace Assets._Scripts
{

	public class Situation
	{
		public delegate void EventToFire();
		public string Name {get;set;}
		public float SetOffTime {get;set;}
		public bool Fires {get;set;}
		public EventToFire Action {get;set;}
		public Situation()
		{

		}
	}
}
