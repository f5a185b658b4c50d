/*
 * Draws an editor-only wireframe grid around the object when ShowGizmos is set: a floor plane, a
 * back wall and a left side wall, each in its own colour. OnDrawGizmos calls the three draw
 * methods in turn, and all of them read the same transform position and sizing fields. The grid
 * has three lanes, each CellSize wide, whose centres are spaced two cell sizes apart. The floor
 * and back wall sit at world y = 0, while the side wall starts at the object's own height.
 */
using UnityEngine;

public class PlayerCell : MonoBehaviour
{
	/// <summary>
	/// Unity calls OnDrawGizmos on every editor repaint, so this flag is the only switch that hides
	/// the grid.
	/// </summary>
	public bool ShowGizmos;
	public float CellSize = 2.0f;

	[Range(2, 5)]
	public int CellsToDrawForHeight = 4;

	[Range(1, 100)]
	public int CellsToDrawForDistance = 10;

	/// <summary>
	/// Color1 is used for the floor, Color2 for the back wall (drawn by both DrawBack and
	/// DrawBottom) and Color3 for the side wall.
	/// </summary>
	public Color Color1 = Color.green;
	public Color Color2 = Color.green;
	public Color Color3 = Color.green;

	void OnDrawGizmos()
	{
		if(!ShowGizmos)
		{
			return;
		}
		DrawBack();
		DrawBottom();
		DrawLeft();
	}

	void DrawLeft()
	{
		var pos = transform.position;

		Gizmos.color = Color3;
		{
			// Lane centre two cell sizes to the left, i.e. the left lane that DrawBack and
			// DrawBottom use with x = -1; with CellSize 2 the wall stands at pos.x - 5.
			float cOff = -1.0f*CellSize * 2f;
			float tempCellEdgeLeft = pos.x + cOff - CellSize / 2f;

			// Starts at z = 1, so each vertical line sits one cell deeper and the last one sits
			// CellsToDrawForDistance cells back.
			for(int z = 1; z <= CellsToDrawForDistance; z++)
			{
				Gizmos.DrawLine(new Vector3(tempCellEdgeLeft, pos.y, pos.z + z * CellSize), new Vector3(tempCellEdgeLeft, pos.y + CellsToDrawForHeight * CellSize, pos.z + z * CellSize));
			}
			for(int y = 1; y <= CellsToDrawForHeight;y++)
			{
				float tempHeight = pos.y + y * CellSize;
				Gizmos.DrawLine(new Vector3(tempCellEdgeLeft, tempHeight, pos.z), new Vector3(tempCellEdgeLeft, tempHeight, pos.z + CellsToDrawForDistance * CellSize));
			}
		}
	}
	void DrawBack()
	{
		var pos = transform.position;

		// x = -1, 0, 1 gives three lanes; with CellSize 2 their centres are pos.x - 4, pos.x and
		// pos.x + 4, and their edges are one unit on each side of each centre.
		for(int x = -1; x <= 1; x++)
		{
			float cOff = x * CellSize * 2f;
			float tempCellEdgeLeft = pos.x + cOff - CellSize / 2f;
			float tempCellEdgeRight = pos.x + cOff + CellSize / 2f;

			Gizmos.color = Color2;
			// Lanes are anchored at absolute y = 0, not pos.y, so the wall stays on the ground
			// plane wherever the object is.
			Gizmos.DrawLine(new Vector3(tempCellEdgeLeft, 0.0f, pos.z), new Vector3(tempCellEdgeLeft, 0.0f + CellsToDrawForHeight * CellSize, pos.z));
			Gizmos.DrawLine(new Vector3(tempCellEdgeRight, 0.0f, pos.z), new Vector3(tempCellEdgeRight, 0.0f + CellsToDrawForHeight * CellSize, pos.z));
			for(int y = 1; y <= CellsToDrawForHeight;y++)
			{
				Gizmos.DrawLine(new Vector3(tempCellEdgeLeft, 0.0f + y * CellSize, pos.z), new Vector3(tempCellEdgeRight, 0.0f + y * CellSize, pos.z));
			}
		}
	}
	void DrawBottom()
	{
		var pos = transform.position;

		float distance = CellsToDrawForDistance * CellSize;
		for(int x = -1; x <= 1; x++)
		{
			float cOff = x * CellSize * 2f;
			float tempCellEdgeLeft = pos.x + cOff - CellSize / 2f;
			float tempCellEdgeRight = pos.x + cOff + CellSize / 2f;

			Gizmos.color = Color1;
			// The two long lane edges run along +z for CellsToDrawForDistance cells.
			Gizmos.DrawLine(new Vector3(tempCellEdgeRight, 0.0f, pos.z), new Vector3(tempCellEdgeRight, 0.0f, pos.z + distance));
			Gizmos.DrawLine(new Vector3(tempCellEdgeLeft, 0.0f, pos.z), new Vector3(tempCellEdgeLeft, 0.0f, pos.z + distance));
			// Runs from 0 to the count inclusive, so N cells get N + 1 cross lines, closing both
			// ends of the lane.
			for(int z = 0; z <=CellsToDrawForDistance; z++)
			{
				Gizmos.DrawLine(new Vector3(tempCellEdgeLeft, 0.0f, pos.z + z * CellSize), new Vector3(tempCellEdgeLeft + CellSize, 0.0f, pos.z + z * CellSize));
			}

			// Repeats the back wall in Color2, so that wall is drawn whenever the floor is drawn.
			Gizmos.color = Color2;
			Gizmos.DrawLine(new Vector3(tempCellEdgeLeft, 0.0f, pos.z), new Vector3(tempCellEdgeLeft, 0.0f + CellsToDrawForHeight * CellSize, pos.z));
			Gizmos.DrawLine(new Vector3(tempCellEdgeRight, 0.0f, pos.z), new Vector3(tempCellEdgeRight, 0.0f + CellsToDrawForHeight * CellSize, pos.z));
			for(int y = 1; y <= CellsToDrawForHeight; y++)
			{
				Gizmos.DrawLine(new Vector3(tempCellEdgeLeft, 0.0f + y * CellSize, pos.z), new Vector3(tempCellEdgeRight, 0.0f + y * CellSize, pos.z));
			}
		}
	}
}
