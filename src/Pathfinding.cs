/*
 * Searches for paths over Grid points, using only points where occupied differs from floor.
 * RecalculatePrevDict runs Dijkstra outward from a goal and leaves on each reached point its
 * distance and the neighbour one step nearer the goal. AStar searches from start to end and
 * returns a Stack of the steps. With useDict it stores path suffixes in pathsToGoal and returns
 * early from any point already stored. FlyingAStar builds a diagonal-then-straight line of points
 * straight from Grid.points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Pathfinding {

	static Grid.PointConditional aliveOrSoonToBeDead = point => point.occupied != point.floor; 

	/// <summary>
	/// This cache is shared by every AStar call with useDict set, and nothing in this class clears
	/// it.
	/// </summary>
	public static Dictionary<GridPt, Stack<GridPt>> pathsToGoal = new Dictionary<GridPt, Stack<GridPt>>();

	/// <summary>
	/// At step i, the loop scans points[i..] for the smallest dist and swaps it into slot i, so
	/// slots before i hold settled points. This costs O(n²) over n points.
	/// </summary>
	public static void RecalculatePrevDict(GridPt goalNode, bool seenPaths = false) {
		List<GridPt> points = Grid.GetPointsWithCondition (aliveOrSoonToBeDead);

		for (int i = 0; i < points.Count; ++i) {
			GridPt point = points [i];
			// Only points that meet the condition are reset, and seenPathNext is cleared while
			// next is left as it was.
			point.visited = false;
			point.dist = Mathf.Infinity;
			point.seenPathNext = null;
		}	

		goalNode.dist = 0;

		int size = points.Count;
		for (int i = 0; i < size; ++i) {

			float min = Mathf.Infinity;
			GridPt u = null;
			int u_Index = -1;

			for (int j = i; j < size; ++j) {

				GridPt vertex = points [j];
				if (vertex.dist < min) {
					min = vertex.dist;
					u = vertex;
					u_Index = j;
				}
			} //Min cost vertex from unvisited set

			// A null u means every remaining point has infinite dist and cannot reach the goal, so
			// those points keep Infinity.
			if (u == null) {
				return;
			}

			u.visited = true;

			//Removing the min cost vertex from the safe zone
			GridPt swap = points [i];
			points [i] = points [u_Index];
			points [u_Index] = swap;


			//Update the distance between vertices
			List<GridPt> neighbors = u.GetNeighbors ();
			for (int n = 0; n < neighbors.Count; ++n) {
				GridPt v = neighbors [n];
				float dist = v.DistanceTo (u);
				float alt = u.dist + dist;

				// On relaxation the pointer leads from v toward the goal. For example, with u.dist
				// 2 and a step of 1, alt is 3, which is below Infinity, so v.dist becomes 3 and v
				// points at u.
				if (alt < v.dist) {
					v.dist = alt;
					if (seenPaths) {
						v.seenPathNext = u;
					} else {
						v.next = u;
					}
				}
			}
		} 
	} // RecalculatePrevDict

	public static Stack<GridPt> AStar(GridPt startNode, GridPt endNode, bool useDict = false) {
		
		HashSet<GridPt> closedSet = new HashSet<GridPt>();
		HashSet<GridPt> openSet = new HashSet<GridPt> ();

		// prev[] in the psudo code
		Dictionary<GridPt, GridPt> prev = new Dictionary<GridPt, GridPt> ();

		Dictionary<GridPt, float> gScore = new Dictionary<GridPt, float> ();
		Dictionary<GridPt, float> fScore = new Dictionary<GridPt, float> ();

		//sets distance from start node to all other nodes to Infinity
		foreach (GridPt node in Grid.GetPointsWithCondition (aliveOrSoonToBeDead)) {
			gScore [node] = Mathf.Infinity;
			// The heuristic is the signed x gap, for example 6 for an end at x 10 and a node at x
			// 4.
			fScore [node] = gScore[node] + (endNode.x - node.x); 
			prev [node] = null;
		}

		openSet.Add (startNode);
		gScore [startNode] = 0; // start (me) at 0 (don't like multiplying by Infinity) 
		fScore [startNode] = gScore[startNode] + (endNode.x - startNode.x);

		while (openSet.Count > 0) {

			GridPt u = null;
			float minScore = Mathf.Infinity;
			// The open set is scanned linearly for its lowest fScore.
			foreach (GridPt node in openSet) {
				if (fScore [node] < minScore) {
					minScore = fScore [node];
					u = node;
				}
			}

			// On a cache hit, the stored stack for u is copied, and u and its predecessors are
			// then pushed on top of it. Each predecessor stores a copy of the path so far.
			if (useDict && pathsToGoal.ContainsKey (u)) {
				Stack<GridPt> path = new Stack<GridPt> ();
				CopyStack (pathsToGoal [u], path);
				GridPt tmpU = u;

				while (prev [tmpU] != null) {
					path.Push (tmpU);
					tmpU = prev [tmpU];
					pathsToGoal [tmpU] = new Stack <GridPt> ();
					CopyStack (path, pathsToGoal [tmpU]);
				}

				return path;
			}

			if (u == endNode) {
				
				Stack<GridPt> path = new Stack<GridPt> ();
				GridPt tmpU = endNode;

				// perform a sanity check that you've actually reached your source node, you should rarely not even hit this because of the way we place walls
				while (prev[tmpU] != null) {
					path.Push (tmpU);
					tmpU = prev [tmpU];

					if (useDict) {
						pathsToGoal [tmpU] = new Stack <GridPt> ();
						CopyStack (path, pathsToGoal [tmpU]);
					}
				}

				return path;
			}

			openSet.Remove (u);
			closedSet.Add (u);

			List<GridPt> neighbors = u.GetNeighbors();

			for (int i = 0; i < neighbors.Count; ++i) {
				GridPt neighbor = neighbors [i];

				if (closedSet.Contains (neighbor))
					continue;

				float tmp_gScore = gScore [u] + u.DistanceTo (neighbor);

				// A neighbour not yet open is always taken, and one already open is updated only
				// when the new path is shorter.
				if (!openSet.Contains (neighbor) || tmp_gScore < gScore [neighbor]) {
					prev [neighbor] = u;
					gScore [neighbor] = tmp_gScore;
					fScore [neighbor] = gScore[neighbor] + (endNode.x - neighbor.x);

					if (!openSet.Contains(neighbor)) {
						openSet.Add(neighbor);
					}
				}
			}
		}
		// Null means the open set emptied without reaching endNode.
		return null;
	} // A* Algorithm

	public static Stack<GridPt> FlyingAStar(GridPt startNode, GridPt endNode) {

		// Take Diaganol and All Straight Lines, Continue Till At End

		int horiz = endNode.x - startNode.x;
		int vert = endNode.z - startNode.z;

		// -4, -6 (vert = 6 to 4) 
		if (Mathf.Abs (horiz) < Mathf.Abs (vert)) {
			// 1) to the min difference
			// 2) then straight lines
			int distance = Mathf.Abs (vert) + 1;
			GridPt[] array = new GridPt[distance];

			//will give some array/stack of points to get from startNode to finalPt
			for (int i = 0; i < Mathf.Abs (horiz); ++i) {
				// For start (0,0) and end (2,5) this gives (0,0) and (1,1), and then x stays at 2
				// while z runs from 2 to 5.
				array [i] = Grid.points[startNode.x + (int)(i * Mathf.Sign(horiz)), startNode.z + (int)(i * Mathf.Sign(vert))];
			}

			for (int i = Mathf.Abs (horiz); i <= Mathf.Abs (vert); ++i) {
				array [i] = Grid.points[endNode.x, startNode.z + (int)(i * Mathf.Sign(vert))];
			}

			// The Stack(IEnumerable) constructor pushes in array order, so the last element,
			// endNode, ends up on top.
			return new Stack<GridPt> (array);

		} else {
			int distance = Mathf.Abs (horiz) + 1;

			GridPt[] array = new GridPt[distance];

			//will give some array/stack of points to get from startNode to finalPt
			for (int i = 0; i < Mathf.Abs(vert); ++i) {
				// For start (0,0) and end (5,2) this gives (0,0) and (1,1), and then (2,2) through
				// (5,2).
				array [i] = Grid.points[startNode.x + (int)(i * Mathf.Sign(horiz)), startNode.z + (int)(i * Mathf.Sign(vert))];
			}

			for (int i = Mathf.Abs(vert); i <= Mathf.Abs(horiz); ++i) {
				array [i] = Grid.points[startNode.x + (int)(i * Mathf.Sign(horiz)), endNode.z];
			}

			return new Stack<GridPt> (array);
		}
	}

	/// <summary>
	/// A Stack is enumerated from top to bottom, so pushing in that order leaves the items in
	/// reverse order on top of whatever toStack already held.
	/// </summary>
	static void CopyStack(Stack<GridPt> fromStack, Stack<GridPt> toStack) {

		foreach (GridPt node in fromStack) {
			toStack.Push (node);
		}
	}

} // Pathfinding
