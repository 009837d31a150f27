using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class used to calculate the path taken by an NPC
/// </summary>
namespace PathFinding{
	public class GeneratePath {

		private GenerateGrid _gg;
		private Node startNode;
		private Node endNode;
		private List<Line> path;
		private List<Node> leaves;
		private List<Node> expanded;

		public GeneratePath (Vector3 start, Vector3 end){
			_gg = GenerateGrid.GetInstance ();
			startNode = _gg.findClosestNode(start);
			endNode = _gg.findClosestNode(end);

			path = new List<Line> ();
			leaves = new List<Node> ();
			expanded = new List<Node> ();
		}

		/// <summary>
		/// Returns the calculated path
		/// </summary>
		/// <returns>The path.</returns>
		public List<Node> GetPath(){
			return calculatePath ();
		}

		/// <summary>
		/// Calculates a path from the start node to the end node
		/// </summary>
		/// <returns>The path.</returns>
		private List<Node> calculatePath(){
			bool calculate = true;
			leaves.Add (startNode);
			startNode.stepCount = 0;
			startNode.DistanceTracker = calculateNodeDistance (startNode);
			List<Node> pathNodes = new List<Node> ();
			while (calculate) {
				Node shortest = getShortestLeaf ();
				if (shortest == null) {
					clearNodes ();
					return null;
				}
				foreach (Line l in shortest.Connections) {
					if (l.To == endNode) {
						bool makePath = true;
						Node drawFrom = endNode;
						endNode.connectedFrom = l.From;
						while (makePath) {
							pathNodes.Add (drawFrom);
							if (drawFrom == startNode) {
								makePath = false;
							} else {
								drawFrom = drawFrom.connectedFrom;
							}
						}
						calculate = false;
						break;
					} else {
						float distance = calculateNodeDistance (shortest.stepCount + 1, l.To);
						if (l.To.DistanceTracker == -1 || distance < l.To.DistanceTracker) {
							l.To.stepCount = shortest.stepCount + 1;
							l.To.DistanceTracker = distance;
							l.To.connectedFrom = l.From;
							leaves.Add (l.To);
						}
					}
				}
				leaves.Remove (shortest);
				expanded.Add (shortest);
			}
			clearNodes ();
			return reversePath (pathNodes);
		}

		/// <summary>
		/// Clears the changed data in the nodes.
		/// </summary>
		private void clearNodes(){
			leaves.AddRange (expanded);
			expanded.Clear ();
			foreach (Node node in leaves) {
				bool back = true;
				Node curr = node;
				while (back) {
					curr.stepCount = -1;
					curr.DistanceTracker = -1;
					Node temp = curr;
					if (curr.connectedFrom != null) {
						curr = curr.connectedFrom;
						temp.connectedFrom = null;
					} else {
						back = false;
					}
				}
			}
			leaves.Clear ();
		}

		/// <summary>
		/// Reverses the path.
		/// </summary>
		/// <returns>The path.</returns>
		/// <param name="input">Input.</param>
		private List<Node> reversePath(List<Node> input){
			List<Node> tempList = new List<Node> ();
			foreach (Node n in input) {
				tempList.Add (n);
			}
			input.Clear ();
			for (int i = tempList.Count - 1; i >= 0; i--) {
				input.Add (tempList [i]);
			}
			return input;
		}

		/// <summary>
		/// Calculates the distance from the end node
		/// </summary>
		/// <returns>The node distance.</returns>
		/// <param name="n">N.</param>
		private float calculateNodeDistance(Node n){
			return calculateNodeDistance (n.stepCount, n);
		}

		/// <summary>
		/// Calculates the distance from the end node
		/// </summary>
		/// <returns>Node distance.</returns>
		/// <param name="i">Number of steps taken to node.</param>
		/// <param name="n">N.</param>
		private float calculateNodeDistance(int i, Node n){
			float distance = Mathf.Pow (i, 2);
			distance += getAxisDistance (n, endNode);
			return distance;
		}

		/// <summary>
		/// Returns the x and y distance between the two input nodes.
		/// </summary>
		/// <returns>The axis distance.</returns>
		/// <param name="n1">N1.</param>
		/// <param name="n2">N2.</param>
		private float getAxisDistance(Node n1, Node n2){
			float xDist = Mathf.Abs (n1.posX - n2.posX);
			float zDist = Mathf.Abs (n1.posZ - n2.posZ);
			return xDist + zDist;
		}

		/// <summary>
		/// Returns the leaf with the shortest calculated distance to the end node
		/// </summary>
		/// <returns>The shortest leaf.</returns>
		private Node getShortestLeaf(){
			float distance = -1;
			Node shortest = null;
			foreach (Node n in leaves) {
				if (n.DistanceTracker < distance || distance == -1) {
					distance = n.DistanceTracker;
					shortest = n;
				}

			}
			return shortest;
		}

	}
}
