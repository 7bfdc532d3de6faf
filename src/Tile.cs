using UnityEngine;

public class Tile : MonoBehaviour 
{
	//Sets the tile type.
	public enum TileType
	{
		WaypointStart,WaypointEnd,WaypointPath,Other
	}

	public TileType m_tileType;
    /// <summary>
    /// Grid column and row of this tile in the maze.
    /// </summary>
    public int posX, posY;
}
