/*
 * Keeps a Width by Height grid of tile objects indexed by cell, which PrepareTiles builds from
 * child TileObjects. It converts between cell indices and world positions at one world unit per
 * cell from the map's origin, and also counts candy tiles.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TileMap : MonoBehaviour
{
	public int Width {get; set;}
	public int Height {get; set;}

	public TileObject[,] tileMap {get; private set;}

	private int totalCandyAmount;

	public void PrepareTiles() {

		// Width and Height must be set before this call; each call allocates a new grid.
		tileMap = new TileObject[Width, Height];

		var tiles = GetComponentsInChildren<TileObject>();

		foreach(var tile in tiles) {

			if (tile.tileType == TileObject.TileType.CANDY)
			{
				totalCandyAmount++;
			}

			int px = tile.tileX;
			int py = tile.tileY;

			if (!IsIndexInbound(px, py)) {
				Debug.LogError("TileObject out of parent's bound [" + px + "," + py + "]");
				continue;
			}

			// A clash is only logged, so the later tile still takes the slot unless it is the
			// player.
			if (tileMap[px, py] != null) {
				Debug.LogError("TileObject position is already used [" + px + "," + py + "]");
			}

			tile.RefreshTransformPosition();

			// The player is placed but never stored, so it never blocks IsAllowedToMove.
			if (tile.tileType != TileObject.TileType.PLAYER) {
				tileMap[px, py] = tile;
			}

		}
	}

	public bool IsIndexInbound(int x, int y) {
		return x >= 0 && x < Width && y >= 0 && y < Height;
	} 

	public Vector2 TranslateIndexToPosition(Vector2 index)
	{
		return (Vector2)transform.position + index;
	}

	public Vector2 TranslatePositionToIndex(Vector3 pos)
	{
		// The result is not rounded, so a position half a cell off returns a fractional index.
		return (Vector2)(pos - transform.position);
	}

	public int GetTotalCandyAmount()
	{
		return totalCandyAmount;
	}
}
