/*
 * Debug view of the pathfinding grid: while DrawNodes is on, each frame draws every node and
 * connection in the grids held by the GenerateGrid singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using PathFinding;

public class GameController : MonoBehaviour {

    [Range(0.1f, 5f)]
    public float NodeDistance = 1.5f;
    
    GenerateGrid _gg;

    List<GridTracker> grids;
    List<Node> path;
    public bool DrawNodes;

    void Start () {
        _gg = GenerateGrid.GetInstance();
        grids = _gg.Grids;
	}

	void Update () {
        if (DrawNodes)
        {
            foreach (GridTracker grid in grids)
            {
                foreach (Node node in grid.nodes)
                {
                    // Draws a green vertical marker from height 0 to 2 at each node; connections
                    // are drawn at height 1 in magenta, and each line lasts a single frame.
                    Debug.DrawLine(new Vector3(node.posX, 0, node.posZ), new Vector3(node.posX, 2, node.posZ), Color.green);
                    foreach (Line line in node.Connections)
                    {
                        Debug.DrawLine(new Vector3(line.From.posX, 1, line.From.posZ), new Vector3(line.To.posX, 1, line.To.posZ), Color.magenta);
                    }
                }
            }
        }
    }
}
