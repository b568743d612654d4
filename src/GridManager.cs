/*
 * Builds the placement grid from physics overlaps, marks which border cells lie above or below the
 * line from each start to the first end point, and keeps a drawn path for every start/end pair.
 * Awake sizes the path arrays, creates one LineRenderer per pair and allocates the grid of points.
 * Start then adds placement indicators, runs CalculateAdjacency, calls
 * Pathfinding.RecalculatePrevDict from the first end point and computes the full paths. Later
 * calls to RecalculateSeenPaths rebuild paths from the seenPathNext chain and compare them against
 * oldPaths, which RecalculateMonsterPaths and final updates overwrite. Grid.points and
 * Grid.sizeX/sizeZ are static state shared with GridPt and the pathfinding code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// A sharply-cutting polygonal grid that includes tricks to support diagonal movement across it
/// </summary>
public class GridManager : MonoBehaviour 
{
	public GameObject placeIndicator;
	public DiagonalMovement diagonals;

	//Monster start & end points, floor, and occupancy
	public Vector3[] startingPoints; //These are still in 3d b/c I don't want to constantly convert them
	public Vector3[] endPoints; //These are still in 3d b/c I don't want to constantly convert them

	//Debug path traces
	public GameObject lineRenderPrefab;
	/// <summary>
	/// One LineRenderer object per slot in paths, in the same order, so slot i is always drawn by
	/// lineRenderers[i].
	/// </summary>
	private GameObject[] lineRenderers;

	//Paths found from each start point to each end point
	public List<GridPt>[] paths;

	/// <summary>
	/// Baseline paths that RecalculateSeenPaths compares against and falls back to;
	/// RecalculateMonsterPaths fills it with the same list objects as paths, and
	/// RecalculateSeenPaths replaces entries only on a final update.
	/// </summary>
	internal List<GridPt>[] oldPaths;
	
	//Dimensions of grid.  Keep x and z same to make monster pathfinding quicker and less complicated.
	public int xDimension = 12;
	public int zDimension = 9;

	/// <summary>
	/// Height above each cell's position at which path lines are drawn, so they sit over the floor.
	/// </summary>
	public float pathHeight = 0.5f;

	private void Awake () 
	{

		// Removes every LineRenderer already in the scene before the new ones below are made, so
		// leftover path lines do not stay visible.
		foreach (LineRenderer line in FindObjectsOfType<LineRenderer>())
		{
			Destroy(line.gameObject);
		}

		//Create as much space for the paths as necessary
		paths = new List<GridPt>[endPoints.Length * startingPoints.Length];
		// One slot per start/end pair for both arrays, e.g. 2 starts and 3 ends give 6 slots.
		oldPaths = new List<GridPt> [endPoints.Length * startingPoints.Length];

		//Create line rendering objects to show the paths
		lineRenderers = new GameObject[paths.Length];
		for (int i = 0; i < paths.Length; i++)
		{
			GameObject line = Instantiate(lineRenderPrefab) as GameObject;
			line.GetComponent<LineRenderer>().useWorldSpace = true;
			lineRenderers[i] = line;
		}
		
		// Grid.points is allocated here and again inside GetFloorGridpoints, which fills it; the
		// grid must exist before Start, since Start reads every point.
		Grid.sizeX = xDimension;
		Grid.sizeZ = zDimension;
		
		//Generate floor space
		Grid.points = new GridPt[xDimension, zDimension];
		GetFloorGridpoints();
	}

	private void Start () {
		//Create the displayers for the floor grid points
		foreach (GridPt point in Grid.points)
		{
			// Each indicator sits 0.1 above its cell, rotated 90 degrees about the x axis.
			point.indicator = Instantiate (placeIndicator, point.position + new Vector3 (0, 0.1f, 0), Quaternion.Euler (90, 0, 0)) as GameObject;
		}

		// Runs after the indicators exist, because CalculateAdjacency can set GridPt.forbidden,
		// which calls SetActive on the indicator.
		CalculateAdjacency ();
		//Find the end point and do a * given end point as destination (which is the small perfectly straight/linear part of our hybrid alg)
		int endX = Mathf.Clamp (Mathf.RoundToInt (endPoints [0].x), 0, Grid.points.GetUpperBound (0));
		int endZ = Mathf.Clamp (Mathf.RoundToInt (endPoints [0].z), 0, Grid.points.GetUpperBound (1));
		GridPt endpt = Grid.points [endX, endZ];

		//And recalulate our map of prev points, needed for below:
		Pathfinding.RecalculatePrevDict (endpt, true);

		//Finally, calculate the shortest possible path from start locations to end
		//And use that path to hopefully fail at full the regular dijkstra's
		RecalculateMonsterPaths ();
	}

	/// <summary>
	/// Gets the floor space from the game around gridpoints.  Needs to be separate from Start so the Editor can call it.
	/// </summary>
	private void GetFloorGridpoints ()
	{
		//Just in case, make sure that the dimensions are above 0
		xDimension = Mathf.Clamp (xDimension, 0, int.MaxValue);
		// Negative sizes become 0, which yields an empty grid.
		zDimension = Mathf.Clamp (zDimension, 0, int.MaxValue);

		//Set the gridding system dimensions
		Grid.sizeX = xDimension;
		Grid.sizeZ = zDimension;

		//Generate floor space for grid
		Grid.points = new GridPt[xDimension, zDimension];
		for (int i = 0; i < Grid.sizeX; i++)
		{
			for (int j = 0; j < Grid.sizeZ; j++)
			{
				Vector3 loc = Grid.IndicesToLocation (i, j);
				// Adjacency arrays are sized by the number of starts, one top/bottom flag pair per
				// start.
				GridPt pt = new GridPt (i, j, startingPoints.Length);
				// A 0.5 radius sphere at the cell centre: something on layer 8 and nothing on any
				// other layer marks the cell occupied. SetOccupied skips the occupied property, so
				// no adjacency events fire while the grid is built.
				if (Physics.CheckSphere (loc, 0.5f, 1 << 8) && !Physics.CheckSphere (loc, 0.5f, ~(1 << 8)))
				{	//Detect towers
					pt.SetOccupied (true);
				}
				// Any collider at all, layer 8 included, clears floor, so a cell marked occupied
				// above ends up occupied and not floor, while other blockers leave it neither;
				// GridPt.UpdateNeighbors keeps both empty floor cells and these occupied non-floor
				// cells.
				if (Physics.CheckSphere (loc, 0.5f))
				{	//Detecting wall & walkway objects.
					pt.SetFloor (false);
				}
				Grid.points [i, j] = pt;
			}
		}
	}

	/// <summary>
	/// Recalculates the seen paths.  That is, with the given shape and path, checks to see if we are inside a capsule area that deets
	/// multiple changes to pathfinding, and that isn't enough to warrant rechecking all paths.  If so, then it recalculates simple paths
	/// for points only inside of the capsule area.
	/// </summary>
	/// <param name="pt">The new point to check against.</param>
	/// <param name="finalUpdate">Whether or not to do a full update to udpate oldPaths.</param>
	public void RecalculateSeenPaths (GridPt pt, bool finalUpdate = false)
	{
		//Each monster, as a capsule, should check to see if the new obstacle lies within their capsule area (which is their seen area)
		//Don't forget that pathing can change just for changing adjacency, so do that
		bool pathOnDisplate = false;
		// The flag is shared by all starts and only ever becomes true: any one old path that
		// contains pt, or that has a diagonal step, forces the rebuild below. Each old path is
		// scanned only until its first hit.
		for (int j = 0; j < startingPoints.Length; j++)
		{
			GridPt prev = null;
			foreach (GridPt pth in oldPaths[j * endPoints.Length])
			{
				//Do a preliminary (effortless) check to see if this path can be affected at all by path change, to save time
				if (pt == pth)
				{
					pathOnDisplate = true;
					break;
				}
				// A step that changes both x and z is diagonal, e.g. (3,4) to (4,5).
				if (prev != null && prev.x != pth.x && prev.z != pth.z) //That is, if we're on a diagonal portion of the path
				{
					pathOnDisplate = true;
					break;
				}
				prev = pth;
			}
		}
		if (pathOnDisplate || finalUpdate)
		{
			//Now we need to actually dig in and modify paths to reflect the new changes
			//First, calculate a simplified map of prev points from the endpoint (which is normally endPoint, but naturally can be clamped as such):
			int endX = Mathf.Clamp (Mathf.RoundToInt (endPoints [0].x), 0, Grid.points.GetUpperBound (0));
			int endZ = Mathf.Clamp (Mathf.RoundToInt (endPoints [0].z), 0, Grid.points.GetUpperBound (1));
			GridPt endpt = Grid.points [endX, endZ];
			// The loop below only follows seenPathNext links, so they must be current for the
			// first end point before it runs.
			Pathfinding.RecalculatePrevDict (endpt, true);
			//The for each trajectory from starting points to end points, recalculate a for that particular path:
			for (int i = 0; i < startingPoints.Length; i++)
			{
				// 1) Store the old path
				int startingX = Mathf.Clamp (Mathf.RoundToInt (startingPoints [i].x), 0, Grid.points.GetUpperBound (0));
				int startingZ = Mathf.Clamp (Mathf.RoundToInt (startingPoints [i].z), 0, Grid.points.GetUpperBound (1));
				GridPt startpt = Grid.points [startingX, startingZ];
				
				// Each path is rebuilt by following seenPathNext from the start cell until a null
				// link. Only each start's slot for the first end point (i * endPoints.Length) is
				// rebuilt, so with several end points the other slots keep what
				// RecalculateMonsterPaths stored.
				int slot = i * endPoints.Length;
				paths [slot] = new List<GridPt> (40);
				for (GridPt pathPoint = startpt; pathPoint != null; pathPoint = pathPoint.seenPathNext)
				{
					paths[slot].Add (pathPoint);
				}
				if (finalUpdate)
				{
					// Only a final update moves the baseline; otherwise the next call still
					// compares against the previous oldPaths.
					oldPaths [slot] = paths [slot];
				}
			}
		}
		else if (!finalUpdate)
		{
			for (int i = 0; i < startingPoints.Length; i++)
			{
				// No old path was affected, so the drawn paths revert to the baseline lists
				// themselves, not copies.
				paths[i * endPoints.Length] = oldPaths[i * endPoints.Length];
			}
		}
		// Redraws every slot, rebuilt or not; each renderer gets one vertex per path point, raised
		// by pathHeight.
		for (int pIndex = 0; pIndex < lineRenderers.Length; pIndex++)
		{
			LineRenderer r = lineRenderers[pIndex].GetComponent<LineRenderer>();
			r.SetVertexCount (paths[pIndex].Count);
			int i = 0;
			foreach (GridPt pt2 in paths[pIndex])
			{
				r.SetPosition(i, pt2.position + pathHeight * Vector3.up);
				i++;
			}
			// Setting the texture's x tiling to the point count repeats the line texture once per
			// point, e.g. 12 points give 12 repeats.
			r.material.mainTextureScale = new Vector2 (paths[pIndex].Count, r.material.mainTextureScale.y);
		}
	}


	public bool RecalculateMonsterPaths ()
	{
		//Calculate a right triangle shortest path from start to finish, AND RECORD IT IN PATHS
		//Then, run the PQ based dijkstra's
		//Then, find the point that each:
			/*1) Because the path is more restricted than normal, will make dijkstra's more efficient,
			 * 2) Will ensure that the monsters have paths to the endpoint, even when the entire level is fileld
			 * 3) Will trace out a straight line path from one end to another that can be traced VERY quickly
			 * 4) Despite 3, is guaranteed to touch every monster's shortestPath once
			 * 
			 * Once found, it splices it into the existing path, wherever that is.
			*/
		//Make sure that the desired paths knows its target
		if (paths == null) 
		{
			// Only needed if this runs before Awake has allocated paths; the scratch array takes
			// its size from it.
			paths = new List<GridPt>[endPoints.Length * startingPoints.Length];
		}

		//Restore our scratch space, the new pathfinding paths
		List<GridPt>[] pathScratchSpace = new List<GridPt>[paths.Length];

		// Slots are filled start-major: index = startIndex * endPoints.Length + endIndex, e.g.
		// with 3 ends, start 1 and end 2 go to slot 5.
		int index = 0;
		foreach (Vector3 start in startingPoints)
		{
			foreach (Vector3 end in endPoints)
			{
				// Out-of-range spawn or end positions are clamped to the nearest edge cell, e.g. x
				// = -2 becomes 0 and x = 15 on a 12-wide grid becomes 11.
				int startingX = Mathf.Clamp(Mathf.RoundToInt(start.x), 0, Grid.points.GetUpperBound(0));
				int startingZ = Mathf.Clamp(Mathf.RoundToInt(start.z), 0, Grid.points.GetUpperBound(1));
				int endX = Mathf.Clamp (Mathf.RoundToInt (end.x), 0, Grid.points.GetUpperBound (0));
				int endZ = Mathf.Clamp (Mathf.RoundToInt (end.z), 0, Grid.points.GetUpperBound (1));
				GridPt startpt = Grid.points [startingX, startingZ];
				GridPt endpt = Grid.points [endX, endZ];

				//Calculate the path
				Stack<GridPt> path = Pathfinding.AStar (startpt, endpt, false);

				if ((path == null || path.Count == 0))
				{
					// Returning here leaves paths, oldPaths and the drawn lines exactly as they
					// were; false tells the caller that some start/end pair got a null or empty
					// result.
					return false;
				}

				//Store the path in a list form, as that is easier to work with
				List <GridPt> realPath = new List<GridPt> (path);
				//pathScratchSpace is now a single list of traces for each monster's path from one end to another
				//We want to add each path to the for set of them
				if (index < pathScratchSpace.Length)
				{
					pathScratchSpace[index] = realPath;
				}
				index ++;		
			}
		}

		//Point this list to them
		paths = pathScratchSpace;

		// oldPaths gets a fresh array holding the same list objects as paths, so both name the
		// same lists until RecalculateSeenPaths replaces an entry.
		oldPaths = new List<GridPt>[paths.Length];
		for (int pIndex = 0; pIndex < paths.Length; pIndex++)
		{
			oldPaths [pIndex] = paths [pIndex];
		}


		//Draw pulldown on grid
		for (int pIndex = 0; pIndex < lineRenderers.Length; pIndex++)
		{
			// Unlike RecalculateSeenPaths, this redraw leaves the texture tiling unchanged.
			lineRenderers[pIndex].GetComponent<LineRenderer>().SetVertexCount(paths[pIndex].Count);
			int i = 0;
			foreach (GridPt pt in paths[pIndex])
			{
				lineRenderers[pIndex].GetComponent<LineRenderer>().SetPosition(i, pt.position + pathHeight * Vector3.up);
				i++;
			}
		}

		return true;
	}

	/// <summary>
	/// Enables all lines.  Difference between this and Disable Later Lines makes more lines appear on NightStart.
	/// </summary>
	public void EnableAllLines ()
	{
		for (int i = 0; i < lineRenderers.Length; i++)
		{
			lineRenderers[i].GetComponent<LineRenderer>().enabled = true;
		}
	}

	/// <summary>
	/// Disables the later lines.
	/// </summary>
	public void DisableLaterLines ()
	{
		for (int i = 0; i < lineRenderers.Length; i++)
		{
			// With start-major slots, the first endPoints.Length renderers are the first start's
			// paths; e.g. 2 starts and 2 ends show slots 0 and 1 and hide 2 and 3.
			if (i < endPoints.Length)
				lineRenderers[i].GetComponent<LineRenderer>().enabled = true;
			else
				lineRenderers[i].GetComponent<LineRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// Disables all lines.  Difference between this and Disable Later Lines makes more lines appear on NightStart.
	/// </summary>
	public void DisableAllLines ()
	{
		for (int i = 0; i < lineRenderers.Length; i++)
		{
			lineRenderers [i].GetComponent<LineRenderer> ().enabled = false;
		}
	}
	
	/// <summary>
	/// Calculates the hybrid adjacency information we need to do multi-start-line pathfinding.
	/// This is here so that calls to AddPoint can be relayed back to the grid at by the gridpoint.
	/// </summary>
	public void CalculateAdjacency ()
	{
		// Every start is classified against the line to the first end point only; indices are
		// clamped as in the other methods.
		int endX = Mathf.Clamp (Mathf.RoundToInt (endPoints [0].x), 0, Grid.points.GetUpperBound (0));
		int endZ = Mathf.Clamp (Mathf.RoundToInt (endPoints [0].z), 0, Grid.points.GetUpperBound (1));
		GridPt endpt = Grid.points [endX, endZ];
		for (int j = 0; j < startingPoints.Length; j++)
		{
			int startingX = Mathf.Clamp(Mathf.RoundToInt(startingPoints[j].x), 0, Grid.points.GetUpperBound(0));
			int startingZ = Mathf.Clamp(Mathf.RoundToInt(startingPoints[j].z), 0, Grid.points.GetUpperBound(1));
			GridPt start = Grid.points[startingX, startingZ];
			// Slope of the start-to-end line in cell units, e.g. start (0,0) and end (11,8) give m
			// = 8/11, about 0.727.
			float m = (float)(endpt.z - start.z)/(endpt.x - start.x);
			// Only border cells, with x or z at 0 or at the upper bound, are seeded; SetAdjacency
			// spreads the flags inward from them.
			foreach (GridPt pt in Grid.GetPointsWithCondition (point => point.x == 0 || point.z == 0 || 
			                              point.x == Grid.points.GetUpperBound (0) || point.z == Grid.points.GetUpperBound (1)))
			{
				// z is the line's height at this cell's x; in the example, border cell (11,0) has
				// line z 8 and so is bottom, while (0,8) has line z 0 and so is top.
				float z = (pt.x - start.x) * m + start.z;
				bool top = pt.z > z;
				pt.SetAdjacency (j, top, true);
			}
		}
	}

	/// <summary>
	/// Draws the debug lines.  Also recalculates the floor grid points when in edit mode.
	/// </summary>
	private void OnDrawGizmos ()
	{
		// In edit mode the grid is rebuilt from physics on every gizmo draw, so moving blockers
		// updates the display; in play mode the existing grid is only drawn.
		if (!Application.isPlaying)
		{
			//Recalculate everything
			GetFloorGridpoints ();
			
			//Draw spheres on the lines
			Gizmos.color = Color.cyan;
			foreach (Vector3 start in startingPoints)
			{
				Gizmos.DrawWireSphere (start, 0.5f);
			}
			Gizmos.color = Color.blue;
			foreach (Vector3 end in endPoints)
			{
				Gizmos.DrawWireSphere (end, 0.5f);
			}
			
			
			//Draw lines for the traces
			Gizmos.color = Color.magenta;
			if (paths != null)
			{
				foreach (List<GridPt> path in paths)
				{
					GridPt last = null;
					foreach (GridPt pt in path)
					{
						if (last != null)
						{
						Gizmos.DrawLine (last.position, pt.position);
						}
						last = pt;
					}
				}
			}
		}
		Gizmos.color = Color.white;
		// Colour per cell: green for floor, red for occupied, blue if any start has a top flag;
		// e.g. a floor cell with a top flag is cyan, and an occupied non-floor cell is red.
		foreach (GridPt point in Grid.points)
		{
			Color mix = new Color(0,0,0);
			if (point.floor)
				mix.g = 1;
			else 
				mix.g = 0;
			if (point.occupied)
				mix.r = 1;
			else
				mix.r = 0;
			if (point.GetAdjacency (true, -1))
				mix.b = 1;

			Gizmos.color = mix;
			Gizmos.DrawSphere (point.position, 0.1f);
			// A larger cube marks a top flag, a smaller one a bottom flag and a radius 1 wire
			// sphere a forbidden cell; freshly built edit-mode points carry no flags, so these
			// appear only in play mode.
			if (point.GetAdjacency (true, -1))
			{
				Gizmos.color = mix;
				Gizmos.DrawWireCube (point.position, Vector3.one / 2);
			}
			if (point.GetAdjacency (false, -1))
			{
				Gizmos.color = mix;
				Gizmos.DrawWireCube (point.position, Vector3.one / 3);
			}
			if (point.forbidden)
			{
				Gizmos.DrawWireSphere (point.position, 1.0f);
			}
		}
	}
}
