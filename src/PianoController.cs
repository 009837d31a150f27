/*
 * Publishes a Situation whose action only flags the piano to drop. On the next Update, the flag
 * turns off kinematic mode on the Rigidbody, so physics takes over and the piano falls. The flag
 * is then cleared.
 */
using UnityEngine;
using Assets._Scripts;
using Assets.Constants;

public class PianoController : MonoBehaviour, HasSituation
	{
		private bool drop;
		private Situation mySituation;
		void Awake()
		{
			mySituation =  new Situation()
			{
				Action = Drop,
				Name = "DropPiano",
				                SetOffTime = EventTimers.PianoStartDroppingEvent,
				Fires = true
			};

		}

		void Start () {
		}
	
		void Update () {
			if (drop)
			{
				GetComponent<Rigidbody>().isKinematic = false;
				drop = false;
			}
		}

		public void Drop()
		{
			drop = true;
		}

		public Situation GetSituation()
		{
			return mySituation;
		}
	}
