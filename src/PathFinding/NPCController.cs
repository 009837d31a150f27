using UnityEngine;
using System.Collections.Generic;

namespace PathFinding{
	public class NPCController : MonoBehaviour {
		//The prefab of our NPCs
		public GameObject npc;
		private List<GameObject> spawnpoints;
		private List<GameObject> NPC;
		private System.Random random;
		//Defines the start and ending locations for the NPCs
		private Vector3 start = new Vector3(-4f,0f,55f);
		private Vector3 end = new Vector3(-12f, 0f, 18.5f);
		private float timeRemaining;


		// Use this for initialization
		void Start () {
			spawnpoints = new List<GameObject>();
			NPC = new List<GameObject> ();
			foreach(GameObject obj in GameObject.FindGameObjectsWithTag("SpawnPoint"))
			{
				spawnpoints.Add(obj);
			}
			random = new System.Random ();
		}
		
		// Update is called once per frame
		void Update () {
			if (timeRemaining <= 0) {
				if (NPC.Count < 20) {
					spawnNewNPC ();
				}

				timeRemaining = random.Next (0, 2);
			} 
			timeRemaining -= Time.deltaTime;
		}

		/// <summary>
		/// Spawns the new npc.
		/// </summary>
		private void spawnNewNPC(){
			int start = random.Next (0, spawnpoints.Count);
			int end = 0;
			bool findingEnd = true;
			while(findingEnd && spawnpoints.Count > 1){	
				end = random.Next (0, spawnpoints.Count);
				if(end != start){	
					findingEnd = false;
				}
			}

			GeneratePath path = new GeneratePath (spawnpoints [start].transform.position, spawnpoints [end].transform.position);
			List<Node> p = path.GetPath ();
			if (p != null) {
				GameObject n = Instantiate (npc);
				if(n.GetComponent<NPCMovement>() == null){
					n.AddComponent<NPCMovement>();
				}
				n.GetComponent<NPCMovement>().InitPath(p);
				NPC.Add (n);
			}


		}

		/// <summary>
		/// Destorys the specified NPC.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void KillNPC(GameObject obj){
			NPC.Remove (obj);
			Destroy (obj);
		}
	}
}
