using UnityEngine;
using System.Collections.Generic;

namespace PathFinding{
	public class Node {
		//Each node has a unique id that refrences an x and z coordinate
		public int ID;
		public float posX;
		public float posZ;
		//A list of connections from this node to another node
		public List<Line> Connections;
		public Node connectedFrom;
		public bool enabled = true;
		public float DistanceTracker = -1f;
		public int stepCount = -1;

		public Node(int ID, float x, float z){ 
			this.ID = ID;
			this.posX = x;
			this.posZ = z;
			Connections = new List<Line> ();
		}

		/// <summary>
		/// Adds a new line to the node
		/// </summary>
		/// <param name="l">L.</param>
		public void AddConnection(Line l){
			if (!Connections.Contains (l)) {
				Connections.Add (l);
			}
		}

		/// <summary>
		/// Generates string output of node's x and y values
		/// </summary>
		/// <returns>The string.</returns>
		public override string ToString (){
			return "Node position - X: " + posX + ", Z: " + posZ;
		}
		/// <summary>
		/// Converts the node to a Vector3
		/// </summary>
		/// <returns>The vector3.</returns>
		/// <param name="height">Height.</param>
		public Vector3 Vector3(float height){
			return new Vector3 (posX, height, posZ);
		}
		/// <summary>
		/// Disable this node.
		/// </summary>
		public void disable(){
			foreach (Line l in Connections) {
				foreach (Line l2 in l.To.Connections) {
					if (l2.To == this) {
						l.To.Connections.Remove (l2);
						break;
					}
				}
			}
			Connections.Clear ();
			enabled = false;
		}
	}
}
