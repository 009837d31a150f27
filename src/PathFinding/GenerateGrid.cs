/*
 * Builds a walkable node graph from every scene object tagged Generate_Grid, using the spacing
 * from the GameController, and serves nearest-node lookups on it. Each tagged object's collider
 * bounds become one GridTracker holding a row-major grid of nodes. Lines then join each node to
 * nearby nodes in its own grid, and further Lines join the outer edges of different grids. The
 * tagged objects are then deactivated. All of this runs once, when GetInstance first creates the
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace PathFinding
{
	public class GenerateGrid
	{
		/// <summary>
		/// Lazily created by GetInstance; the grid reflects the scene as it was on that first call.
		/// </summary>
		private static GenerateGrid _instance;
		/// <summary>
		/// Spacing between neighbouring nodes on both x and z; the constructor replaces the 1.5
		/// default with GameController.NodeDistance.
		/// </summary>
		private float _nodeDistance = 1.5f;
		private List<GameObject> planes;
		public List<GridTracker> Grids;
		public List<Vector3> Raycasts;

		public GenerateGrid()
		{
			planes = new List<GameObject> ();
			Grids = new List<GridTracker> ();
			// The spacing must be read before placeNodes runs, because row and column counts are
			// derived from it.
			_nodeDistance = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ().NodeDistance;
			foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Generate_Grid"))
			{
				placeNodes(obj);
			}
			// Edge links need every grid's nodes to exist, so connectGraphs runs only after all
			// objects have been placed.
			createGraphs ();
			connectGraphs ();
			// Deactivation comes last because FindGameObjectsWithTag only returns active objects.
			foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Generate_Grid")) {
				obj.SetActive (false);
			}
		}

		public static GenerateGrid GetInstance()
		{
			if (_instance == null) {
				_instance = new GenerateGrid();
			}
			return _instance;
		}

		public void disableClosestNode(Vector3 pos)
		{
			Node node = findClosestNode (pos);
			node.disable ();
		}

		private void placeNodes(GameObject obj)
		{
			Vector3 size;
			Bounds bounds = obj.GetComponent<MeshCollider>().bounds;
			size = bounds.size;
			GridTracker gridTracker = new GridTracker (obj);

			// With size 10 and spacing 1.5, the count is (int)6.67 + 1 = 7 points.
			int height = (int)(size.z / _nodeDistance) + 1;
			int width = (int)(size.x / _nodeDistance) + 1;

			Vector3 pos = obj.transform.position;

			// gt.width holds the points per row along x, gt.height the number of rows along z.
			gridTracker.width = width;
			gridTracker.height = height;

			pos.x -= size.x / 2f;
			pos.z -= size.z / 2f;

			// Shifts the start by half the leftover length to centre the points: 10 % 1.5 = 1.0,
			// so the start moves from -5 to -4.5 and the last point lands at +4.5.
			pos.x += (size.x % _nodeDistance) / 2f;
			pos.z += (size.z % _nodeDistance) / 2f;
		
			for (int j = 0; j < height; j++) {
				for (int k = 0; k < width; k++) {
					// ID equals the node's index in gt.nodes, which is j*width + k, so later code
					// can reach neighbours by adding ±1 and ±width.
					gridTracker.nodes.Add(new Node(j*width + k, pos.x + k * _nodeDistance, pos.z + j * _nodeDistance));
				}
			}
			Grids.Add(gridTracker);

		}

		private void createGraphs()
		{
			foreach (GridTracker gt in Grids) {
				foreach (Node n in gt.nodes) {
					// The node is not in the last column, so the right-hand neighbours (up-right,
					// right, down-right) are candidates.
					if((n.ID + 1) % gt.width != 0)
					{
						if(n.ID - gt.width >= 0)
						{
							new Line(n, gt.nodes[n.ID + 1 - gt.width]);
						}
						new Line(n, gt.nodes[n.ID + 1]);
						if(n.ID + gt.width < gt.nodes.Count-1)
						{
							new Line(n, gt.nodes[n.ID + 1 + gt.width]);
						}
					}
					if(n.ID - gt.width >= 0)
					{
						new Line(n, gt.nodes[n.ID - gt.width]);
					}
					if(n.ID + gt.width < gt.nodes.Count)
					{
						new Line(n, gt.nodes[n.ID + gt.width]);
					}
					// The node is not in the first column, so the left-hand neighbours are
					// candidates.
					if(n.ID % gt.width != 0)
					{
						if(n.ID - gt.width > 0)
						{
							new Line(n, gt.nodes[n.ID - 1 - gt.width]);
						}
						new Line(n, gt.nodes[n.ID - 1]);
						if(n.ID + gt.width < gt.nodes.Count)
						{
							new Line(n, gt.nodes[n.ID - 1 + gt.width]);
						}
					}
				}
			}
		}

		private void connectGraphs()
		{
			foreach (GridTracker gt in Grids) {
				// Half a row step, pointing away from row 1. It gives a point just outside the
				// first row, where another grid's node would be nearest.
				Vector3 offset = (gt.nodes[0].Vector3(0) - gt.nodes[gt.width].Vector3(0))/2f;
				for(int i = 0; i < gt.width; i++)
				{
					Node n = findClosestNode(gt.nodes[i].Vector3(0.0f) + offset);
					// The scan of an edge stops at its first node whose own grid still holds the
					// nearest node. Found pairs are linked both ways.
					if(n != gt.nodes[i])
					{
						new Line(n, gt.nodes[i]);
						new Line(gt.nodes[i], n);
					}
					else
					{
						break;
					}
				}
				offset = (gt.nodes[(gt.height - 1)* gt.width].Vector3(0) - gt.nodes[(gt.height - 2)* gt.width].Vector3(0))/2f;
				for(int i = 0; i < gt.width; i++)
				{
					Node n = findClosestNode(gt.nodes[(gt.height - 1)* gt.width + i].Vector3(0.0f) + offset);
					if(n != gt.nodes[(gt.height - 1)* gt.width + i])
					{
						new Line(n, gt.nodes[(gt.height - 1)* gt.width + i]);
						new Line(gt.nodes[(gt.height - 1)* gt.width + i], n);
					}
					else
					{
						break;
					}
				}


				offset = (gt.nodes[0].Vector3(0) - gt.nodes[1].Vector3(0))/2f;
				for(int i = 0; i < gt.height; i++)
				{
					Node n = findClosestNode(gt.nodes[i * gt.width ].Vector3(0.0f) + offset);
					if(n != gt.nodes[i* gt.width])
					{
						new Line(n, gt.nodes[i* gt.width]);
						new Line(gt.nodes[i* gt.width], n);
					}
					else
					{
						break;
					}
				}
				offset = (gt.nodes[(gt.width - 1)].Vector3(0) - gt.nodes[(gt.width - 2)].Vector3(0))/2f;
				for(int i = 0; i < gt.height; i++)
				{
					Node n = findClosestNode(gt.nodes[i* gt.width + (gt.width - 1)].Vector3(0.0f) + offset);
					if(n != gt.nodes[i* gt.width + (gt.width - 1)])
					{
						new Line(n, gt.nodes[i* gt.width + (gt.width - 1)]);
						new Line(gt.nodes[i* gt.width + (gt.width - 1)], n);
					}
					else
					{
						break;
					}
				}
			}
		}

		public Node findClosestNode(Vector3 pos)
		{
			Node node = null;
			float dist = -1;
			foreach (GridTracker gt in Grids) {
				Node curr = findClosestNode(gt, pos);
				// dist starts at -1 to mean nothing found yet; with no grids, null is returned.
				if(Vector3.Distance(curr.Vector3(pos.y), pos) < dist || dist == -1)
				{
					node = curr;
					dist = Vector3.Distance(curr.Vector3(pos.y), pos);
				}
			}
			return node;
		}

		private Node findClosestNode(GridTracker gt, Vector3 pos)
		{
			bool searching = true;
			// Starts at node 0 and moves by whole rows, so curr always points to the start of a
			// row.
			int curr = 0;
			Node node = null;
			while (searching) {
				float leftDistance = -1;
				float currDistance = -1;
				float rightDistance = -1;
				if(curr - gt.width > 0)
				{
					leftDistance = Vector3.Distance(gt.nodes[curr - gt.width].Vector3(pos.y), pos);
				}
				currDistance = Vector3.Distance(gt.nodes[curr].Vector3(pos.y), pos);
				if(curr + gt.width < gt.nodes.Count - 1)
				{
					rightDistance = Vector3.Distance( gt.nodes[curr + gt.width].Vector3(pos.y), pos);
				}
				// Moves one row back or forward while that row's first-column node is closer,
				// stopping at a local minimum.
				if(leftDistance != -1 && leftDistance < currDistance)
				{
					curr -= gt.width;
				}
				else if (rightDistance != -1 && rightDistance < currDistance)
				{
					curr += gt.width;
				}
				else
				{
					// Chooses the closest of the current row's width nodes: for a point near row
					// 3, curr walks 0, width, 2*width, 3*width, then this loop scans row 3.
					float closestDistance = -1;
					for(int i =  0 ; i < gt.width; i++)
					{
						if(Vector3.Distance(gt.nodes[curr  + i].Vector3(pos.y), pos) < closestDistance || closestDistance == -1)
						{
							node = gt.nodes[curr  + i];
							closestDistance = Vector3.Distance(gt.nodes[curr  + i].Vector3(pos.y), pos);
						}
					}

					searching = false;
				}
			}
			return node;
		}

		private GridTracker findGridTracker(GameObject obj)
		{
			// Linear search by reference; returns null when no tracker was built from obj.
			foreach (GridTracker gt in Grids) {
				if(gt.ConnectedObject == obj)
				{
					return gt;
				}
			}
			return null;
		}




	}
}
