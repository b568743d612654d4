/*
 * One cell of the grid: its indices and world position, floor and occupied flags, cached neighbor
 * lists, and per-start top/bottom flags. GridManager seeds border cells through SetAdjacency,
 * which floods a flag through cells whose occupied state equals their floor state. A cell that
 * ends up with both sides for the same start becomes forbidden and shows its indicator. Changing
 * occupied through the property either pushes flags to the neighbors or clears every flag and
 * reseeds through the shared GridManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A part of grid.
/// </summary>
public class GridPt
{
	//Position information
	public Vector3 position;
	public int x;
	public int z;
	
	//If this point is on the floor (i.e. walkaround or walkway, else elsewher)
	public bool floor = true;
	
	//Data for recovering the dijkstra's path later
	public GridPt next;	//point in a possible dijkstra path that leads directly to target
	public float dist;	//likely distance required to reach this node from some unknown starting node
	/// <summary>
	/// Followed from a start cell until null by GridManager.RecalculateSeenPaths to build the drawn
	/// path.
	/// </summary>
	public GridPt seenPathNext; //point in the simplified dictionary path that's actually drawn on screen
	
	//Adjacency bookkeeping
	private List<GridPt> cachedNeighbors;
	/// <summary>
	/// Every in-bounds cell among the eight around this one, built once on first request and never
	/// refreshed.
	/// </summary>
	private List<GridPt> cachedAllNeighbors;

	//Whether we're occupied, and what hilly things are around us
	private bool Occupied;
	private bool[] topAdjacent;
	/// <summary>
	/// One entry per start index; top and bottom mark which side of that start's line the flag came
	/// from.
	/// </summary>
	private bool[] bottomAdjacent;
	
	//If we are forbidden, meaning within node neighbors that are within hybrid adjacency distance
	private bool Forbidden;
	
	//The indicator used to show where you can place things
	public GameObject indicator;
	/// <summary>
	/// Shared by all points and looked up once, on the first construction; OnSetToUnoccupied calls
	/// back into it.
	/// </summary>
	private static GridManager manager;
	
	//Whether this is visited (for fast prims algorithm / killing gardens)
	public bool visited;


	public GridPt (int x, int z)
	{
		this.x = x;
		this.z = z;
		this.position = Grid.IndicesToLocation (x, z);
		if (!manager) 
		{
			manager = GameObject.FindObjectOfType<GridManager> (); //Needed for adjacency calculation
		}
	}
	
	/// <summary>
	/// Only this constructor sizes the adjacency arrays; points made with the two-argument one need
	/// InitializeAdjacency before any adjacency call, or that call hits a null array.
	/// </summary>
	public GridPt (int x, int z, int numStarts)
	{
		this.x = x;
		this.z = z;
		this.position = Grid.IndicesToLocation (x, z);
		this.topAdjacent = new bool [numStarts];
		this.bottomAdjacent = new bool [numStarts];
		if (!manager) 
		{
			manager = GameObject.FindObjectOfType<GridManager> (); //Needed for adjacency calculation
		}
	}

	//Getters and setters with event notifications
	public bool occupied
	{
		get
		{
			return Occupied;
		}
		// Events fire only on floor cells and only on a real change; OnSetToOccupied runs while
		// Occupied is still false, and SetOccupied skips all of this.
		set
		{
			if (!Occupied && value && floor)
			{
				OnSetToOccupied ();
			}
			if (Occupied && !value && floor)
			{
				OnSetToUnoccupied ();
			}
			Occupied = value;
		}
	}
	
	public bool forbidden
	{
		get
		{
			return Forbidden;
		}
		// Toggling forbidden shows or hides the indicator, so indicator must already be set, as
		// GridManager.Start does before adjacency is calculated.
		private set
		{
			indicator.SetActive (value);
			Forbidden = value;
		}
	}
	
	/*
	 * Helper functions dealing with finding neighbors of monsters and whatnot
	 */
	
	/// <summary>
	/// Updates the cached neighbors, so that they don't have to be constantly searched for each time pathfinding needs an update.
	/// </summary>
	public void UpdateNeighbors ()
	{
		// Nothing here clears the cache, so after cells change floor or occupied state this must
		// be called again for GetNeighbors to reflect it.
		cachedNeighbors = new List<GridPt> ();
		int maxX = Grid.points.GetUpperBound (0);
		int maxZ = Grid.points.GetUpperBound (1);
		if (x > 0)
			cachedNeighbors.Add (Grid.points [x - 1, z]);
		if (z > 0)
			cachedNeighbors.Add (Grid.points [x, z - 1]);
		if (z < maxZ)
			cachedNeighbors.Add (Grid.points [x, z + 1]);
		if (x < maxX)
			cachedNeighbors.Add (Grid.points [x + 1, z]);
		
		//Diagonal neighbors only count if there's no wall separating them
		if (Grid.MonsterCanBeAt (x - 1, z) && Grid.MonsterCanBeAt (x, z - 1))
			cachedNeighbors.Add (Grid.points [x - 1, z - 1]);
		if (Grid.MonsterCanBeAt (x + 1, z) && Grid.MonsterCanBeAt (x, z + 1))
			cachedNeighbors.Add (Grid.points [x + 1, z + 1]);
		if (Grid.MonsterCanBeAt (x + 1, z) && Grid.MonsterCanBeAt (x, z - 1))
			cachedNeighbors.Add (Grid.points [x + 1, z - 1]);
		if (Grid.MonsterCanBeAt (x - 1, z) && Grid.MonsterCanBeAt (x, z + 1))
			cachedNeighbors.Add (Grid.points [x - 1, z + 1]);

		//Remove points in the floor or not in floor matching the state of this
		List<GridPt> newNeigh = new List<GridPt> ();
		foreach (GridPt pt in cachedNeighbors)
		{
			if (Grid.HasPoint (pt.x, pt.z))
			{
				// Keeps empty floor cells (floor, not occupied) and occupied non-floor cells; a
				// cell that is neither, or an occupied floor cell, is dropped.
				if (Grid.points[pt.x, pt.z].floor != Grid.points [pt.x, pt.z].occupied)
				{
				newNeigh.Add (Grid.points [pt.x, pt.z]);
				}
			}
		}
		cachedNeighbors = newNeigh;
	}
	/// <summary>
	/// Gets the neighbors.
	/// </summary>
	/// <returns>The neighbors, so that the larger towers will not have to recalculate them over and over.</returns>
	/// <param name="getAll">If set to <c>true</c> get all neighbors, INCLUDING NEIGH OF DIFFERENT STATE THAN THE THIS POINT.</param>

	public List<GridPt> GetNeighbors (bool getAll = false)
	{
		if (!getAll)
		{
			if (cachedNeighbors == null)
			{
				UpdateNeighbors ();
			}
			return cachedNeighbors;
		}
		else
		{
			if (cachedAllNeighbors == null)
			{
				cachedAllNeighbors = new List<GridPt> ();
				int maxX = Grid.points.GetUpperBound (0);
				int maxZ = Grid.points.GetUpperBound (1);
				if (x > 0)
					cachedAllNeighbors.Add (Grid.points [x - 1, z]);
				if (z > 0)
					cachedAllNeighbors.Add (Grid.points [x, z - 1]);
				if (z < maxZ)
					cachedAllNeighbors.Add (Grid.points [x, z + 1]);
				if (x < maxX)
					cachedAllNeighbors.Add (Grid.points [x + 1, z]);
				// Diagonals here need only bounds checks, no passability test, unlike
				// UpdateNeighbors.
				if (x > 0 && z > 0)
					cachedAllNeighbors.Add (Grid.points [x - 1, z - 1]);
				if (x > 0 && z < maxZ)
					cachedAllNeighbors.Add (Grid.points [x - 1, z + 1]);
				if (x < maxX && z > 0)
					cachedAllNeighbors.Add (Grid.points [x + 1, z - 1]);
				if (x < maxX && z < maxZ)
					cachedAllNeighbors.Add (Grid.points [x + 1, z + 1]);
			}
			return cachedAllNeighbors;
		}
	}
	
	/*
	 * Helper functions for dealing with adjacency/hybrid distance
	 */
	
	/// <summary>
	/// Initializes the adjacency arrays for path tracing from each start.
	/// </summary>
	/// <param name="numberOfStarts">Number of starts.</param>
	public void InitializeAdjacency (int numberOfStarts)
	{
		topAdjacent = new bool [numberOfStarts];
		bottomAdjacent = new bool [numberOfStarts];
	}
	/// <summary>
	/// Sets a specific adjacency between two points
	/// </summary>
	/// <param name="index">Index into the list of start points to be adjacent to.</param>
	/// <param name="top">If set to <c>true</c> is it the top line of the hybrid distance wedge.</param>
	/// <param name="newValue">Whether we're adjacent or not.</param>
	public void SetAdjacency (int index, bool top, bool newValue)
	{
		//Don't waste time doing stuff that stays the same
		if (top && topAdjacent [index])
			return;
		else if (!top && bottomAdjacent [index])
			return;

		//Set the new value
		if (top)
		{
			// The checks above return once a side is already true, so this call can only raise a
			// flag, and ResetAdjacency is what clears them; this is also what stops the flood
			// below from revisiting cells.
			topAdjacent[index] = newValue; 
			if (bottomAdjacent [index])
			{
				// Flags from both sides of the same start's line on one cell make it forbidden.
				forbidden = true;
			}
		}
		else
		{
			bottomAdjacent [index] = newValue;
			if (topAdjacent [index])
			{
				forbidden = true;
			}
		}

		//Also recursively pass it to all neighbors on the map, to see if they need updating
		if (Occupied == floor)
		{
			// Only cells whose occupied equals floor pass the flag on: cells that are neither, and
			// occupied floor cells. Every in-bounds neighbor is flagged, but one that fails this
			// test spreads no further, so flags reach one cell past such a run.
			foreach (GridPt neigh in GetNeighbors (true))
			{			
				if (!neigh.GetAdjacency (top, index))
				{
					neigh.SetAdjacency (index, top, true);
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the floor of this point.
	/// </summary>
	/// <param name="newFloor">Whether it's accessible to floor or not.</param>
	public void SetFloor (bool newFloor)
	{
		floor = newFloor;
	}

	/// <summary>
	/// Sets the occupation of this point.
	/// </summary>
	/// <param name="newOcc">Whether it's blocking floor or not.</param>
	public void SetOccupied (bool newOcc)
	{
		Occupied = newOcc;
	}

	/// <summary>
	/// Resets the adjacency; that is, removes any special bookkeeping dealing with hybrid distance.
	/// </summary>
	public void ResetAdjacency ()
	{
		// Clears flags but leaves forbidden and the indicator as they are; OnSetToUnoccupied
		// clears those separately.
		for (int i = 0; i < topAdjacent.Length; i++)
		{
			topAdjacent[i] = false;
			bottomAdjacent[i] = false;
		}
	}

	/// <summary>
	/// Gets a specific adjacency for this point.
	/// </summary>
	/// <returns><c>true</c>, if adjacency was gotten, <c>false</c> otherwise.</returns>
	/// <param name="top">If set to <c>true</c> asking for whether we should be adjacent to something with higher index is parentneighupwards.</param>
	/// <param name="index">Index of path we're checking for</param>
	public bool GetAdjacency (bool top, int index = -1)
	{
		// With index -1 the result is the OR over all starts, false if there are none; otherwise
		// it is that one start's flag.
		bool result = false;
		if (index == -1)
		{
			for (int i = 0; i < topAdjacent.Length; i++)
			{
				result |= top ? topAdjacent [i] : bottomAdjacent [i];
			}
		}
		else
		{
			return top ? topAdjacent [index] : bottomAdjacent [index];
		}
		return result;
		
	}


	//It has been occupied from within the editor or physics CheckSphere (or elsewhere, possibly during gameplay)
	//We should recalculate adjacency of adjacent points (for hybrid line shape), but adjacency of THIS point should be unchanged
	//This is the hardest/wackiest/most complex portion of the function
	private void OnSetToOccupied ()
	{
		//Go over each path & check for adjacency.  

		for (int i = 0; i < topAdjacent.Length; i++)
		{
			// Each flag this cell already holds is passed to all eight neighbors, which spread it
			// further only if their own occupied equals their floor.
			if (topAdjacent [i])
			{
				foreach (GridPt point in GetNeighbors (true))
				{
					point.SetAdjacency (i, true, true);
				}
			}
			if (bottomAdjacent [i])
			{
				foreach (GridPt point in GetNeighbors (true))
				{
					point.SetAdjacency (i, false, true);
				}
			}
		}
	}

	//It has been unoccupied in the editor.  Reverse the effect we noted above.
	private void OnSetToUnoccupied ()
	{
		// Occupied is cleared first so CalculateAdjacency below treats this cell as free. Rather
		// than undoing locally, every flag and forbidden mark on the grid is wiped and all flags
		// are reseeded from the border.
		Occupied = false;
		foreach (GridPt unknown in Grid.GetPointsWithCondition (point => point.GetAdjacency (true, -1) || point.GetAdjacency (false, -1)))
		{
			unknown.ResetAdjacency ();
		}
		foreach (GridPt badPlace in Grid.GetPointsWithCondition (point => point.forbidden))
		{
			badPlace.forbidden = false;
		}
		manager.CalculateAdjacency ();
	}

	/// <summary>
	/// Distances to the given other.
	/// </summary>
	/// <returns>The distance from this point in the 2D grid to another.</returns>
	/// <param name="other">The GridPt to check distance to.</param>
	public float DistanceTo (GridPt other)
	{
		// Straight-line distance in cell units, e.g. (0,0) to (3,4) gives 5.
		return Mathf.Sqrt (Mathf.Pow (x - other.x, 2) + Mathf.Pow (z - other.z, 2));
	}
}
