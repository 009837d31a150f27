using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class used to generate pathing grids for the NPCs.
/// </summary>
namespace PathFinding{
	public class GridTracker {
		//Tracks the object the grid has been genreated from
		public GameObject ConnectedObject;
		public List<Node> nodes;
		public int width;
		public int height;

		public GridTracker(GameObject obj){
			ConnectedObject = obj;
			nodes = new List<Node> ();
		}
	}
}
