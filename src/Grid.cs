/*
 * Holds the static 12 by 9 tile grid and a separate list of outlet points. Its helpers check
 * bounds, decide where a monster can stand, map indices to world positions and filter both sets of
 * points.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Grid {

	public static int sizeX = 12;
	public static int sizeZ = 9;

	/// <summary>
	/// Sized from sizeX and sizeZ at static initialization; changing those later leaves this
	/// array's size unchanged.
	/// </summary>
	public static GridPt[,] points = new GridPt[sizeX, sizeZ];
    public static List<GridPt> outletPoints = new List<GridPt>();
	
	/// <summary>
	/// One world unit per cell at height 0, so indices (3, 5) map to (3, 0, 5).
	/// </summary>
	public static Vector3 IndicesToLocation(int x, int z)
	{
		return new Vector3(x, 0, z);
	}
	
	public static bool HasPoint(int x, int z)
	{
		if(x < 0 || z < 0 || x >= Grid.sizeX || z >= Grid.sizeZ)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True when floor and occupied differ, so an unoccupied floor tile qualifies; out-of-bounds
	/// indices give false.
	/// </summary>
	public static bool MonsterCanBeAt(int x, int z)
	{
		if(HasPoint(x, z))
		{
			return points[x, z].floor != points[x, z].occupied;
		}
		return false;
	}

    /// <summary>
    /// Scans the grid by x then z, then appends matching outlet points after all grid points.
    /// </summary>
    public static List<GridPt> GetPointsWithCondition(PointConditional condition)
    { 
        List<GridPt> retVal = new List<GridPt>();
        for(int i = 0; i < sizeX; i++)
        {
            for(int j = 0; j < sizeZ; j++)
            {
                if (condition(points[i, j]))
                    retVal.Add(points[i, j]);
            }
        }
        foreach (var pt in outletPoints)
            if (condition(pt))
                retVal.Add(pt);

        return retVal;
    }

    public delegate bool PointConditional(GridPt point);

}
