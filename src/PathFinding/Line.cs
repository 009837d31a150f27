using UnityEngine;

namespace PathFinding{
	/// <summary>
	/// Defines a line that connects two nodes. 
	/// The line is used to determine in the node is connected to a certain node.
	/// </summary>
	public class Line {
		//The node this line points from
		public Node From;
		//The node this line points to (used to calculate the next step in a move
		public Node To;

		public Line(Node f, Node t){
			From = f;
			To = t;
			f.AddConnection (this);
		}
	}
}
