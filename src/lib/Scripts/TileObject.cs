/*
 * Base grid tile. It holds a cell position in a TileMap, tests and animates one-cell moves, tints
 * its sprite by key/lock colour, and for holes swaps the trap sprite by the player's distance and
 * heading. Move starts a timed step only when CanMove, through IsAllowedToMove, finds the target
 * cell inside the map and empty. Update then advances the step, and RefreshTransformPosition
 * places the object at the interpolated cell. GetTilePosition treats tileX and tileY as the
 * destination while moving, so they must be stepped, as UpdateTilePosition does, for the slide to
 * end at the new cell.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TileObject : MonoBehaviour
{
	#region enums
	
	public enum MoveDirection
	{
		NONE = -1,
		UP = 0,
		DOWN = 1,
		LEFT = 2,
		RIGHT = 3
	}
	
	public enum TileType
	{
		WALL = 0,
		KEY = 1,
		LOCK = 2,
		ROCK = 3,
		PLAYER = 4,
		CANDY = 5,
		EXIT = 6,
		INACTIVE_BOMB = 7,
		ACTIVE_BOMB = 8,
		SUPER_POTION = 9,
		HOLE = 10
	}
	
	public enum KeyLockColor
	{
		NONE = -1,
		BLUE = 0,
		PURPLE = 1,
		RED = 2,
		YELLOW = 3,
		DARK_BLUE = 4,
		ORANGE = 5
	}

	public enum MoveAllowResult
	{
		NOT_ALLOWED = 0,
		ALLOWED = 1,
		ALLOWED_DEFINITE = 2
	}
	
	#endregion

	public TileMap tileMap;

	private PlayerTileObject playerTile;

	public int tileX = -1;
	public int tileY = -1;

	public float moveVelocity = 1.0f;
	public int level = 3;
	public KeyLockColor tileColor = KeyLockColor.NONE;
	
	[HideInInspector]
	public MoveDirection currentMoveDirection = MoveDirection.DOWN;
	/// <summary>
	/// Acts as the length of one step in seconds: Update ends the step once currentMoveDelta
	/// reaches it.
	/// </summary>
	protected float currentMoveVelocity = 1.0f;
	
	public TileType tileType = TileType.WALL;			
	
	protected bool isMoving = false;
	
	protected float currentMoveDelta = 0.0f;
	
	protected UISprite sprite;

	protected virtual void Start()
	{
		// Searches the parent's children, so the player is found only if it sits under this tile's
		// parent.
		playerTile = transform.parent.gameObject.GetComponentInChildren<PlayerTileObject>();

		foreach (var temp in GetComponentsInChildren<UISprite>())
		{
           // The loop does not stop early, so if several children are tagged tint, the last one
           // found is used.
           if(temp.tag == "tint"){
               sprite = temp;
           }
		}

		if (sprite == null)
		{
			sprite = GetComponent<UISprite>();
		}

		if (!tileMap)
		{
			// Try to get the tilemap by traversing up the transform hierarchy,
			// if it's not found a warning is logged.
			
			var parent = transform;

			// The search starts at this object itself, then walks up one parent at a time.
			while (parent != null && parent.gameObject.GetComponent<TileMap>() == null)
			{
				parent = parent.parent;
			}
			
			tileMap = parent != null ? parent.GetComponent<TileMap>() : null;
			
			if (!tileMap)
			{
				Debug.LogWarning("TileObject not assigned to TileMap");
			}
		}
		else
		{
			// The local z is flattened to zero only when the map was already assigned, and only in
			// play mode.
			if (Application.isPlaying)
			{
				var lp = transform.localPosition;
				
				lp.z = 0.0f;
				
				transform.localPosition = lp;
			}		
		}

		UpdateColor();
	}
	
	public void SetTilePosition(int x, int y)
	{
		tileX = x;
		tileY = y;
		
		isMoving = false;
		
		currentMoveDelta = 0.0f;
		
		currentMoveDirection = MoveDirection.DOWN;
		
		// Places the object directly at local (x, y) without going through the map, and ends any
		// step in progress.
		transform.localPosition = new Vector3(tileX, tileY);
	}
	
	public virtual void DestroySelf()
	{
		Destroy(gameObject);
	}
	
	protected virtual Color GetRenderColor()
	{
		return TranslateRenderColor(tileColor);
	}
	
	protected virtual Color TranslateRenderColor(KeyLockColor color)
	{
		switch (color)
		{
		case KeyLockColor.RED:
			return Color.red;
		case KeyLockColor.BLUE:
			return Color.cyan;
		case KeyLockColor.YELLOW:
			return Color.yellow;
		case KeyLockColor.PURPLE:
			return new Color(0.886f, 0.0f, 1.0f);
		case KeyLockColor.DARK_BLUE:
			return new Color(0.05f, 0.31f, 0.76f);
		case KeyLockColor.ORANGE:
			return new Color(1.0f, 0.50f, 0.0f);
		default:
			return Color.white;
		}
	}
	
	protected void UpdateColor()
	{
		if (sprite)
		{
			sprite.color = GetRenderColor();
		}
	}

	public bool IsMoving()
	{
		return isMoving;
	}

	protected virtual void Update()
	{
		UpdateColor();

		// A hole writes itself back into the map every frame the player is not exactly on it, and
		// picks a trap sprite by how close the player is.
		if (tileType == TileType.HOLE) {
			
			if(playerTile.GetTilePosition() != GetTilePosition())	{	
				tileMap.tileMap[tileX, tileY] = this;
			}

			if (playerNearTile(playerTile.GetTilePosition(), GetTilePosition())) {	

				// The sprite index is 4 - level - 1 when the player is close and 4 - level
				// otherwise, floored at 0; for example, level 3 shows trap/0 when close and trap/1
				// otherwise.
				sprite.spriteName = "trap/" + Mathf.Max(4 - level - 1, 0).ToString();

			} else if(playerMoveDirectionAnimationHole(playerTile, GetTilePosition())){
				if(playerTile.IsMoving()){
					sprite.spriteName = "trap/" + Mathf.Max(4 - level - 1, 0).ToString();
				} else {
					sprite.spriteName = "trap/" + Mathf.Max(4 - level, 0).ToString();
				}
			} else {

				sprite.spriteName = "trap/" + Mathf.Max(4 - level, 0).ToString();

			}

		}


		if (isMoving)
		{
			currentMoveDelta += Time.deltaTime;
			
			// For example, with currentMoveVelocity 0.5 the step ends on the first frame at or
			// after half a second.
			if (currentMoveDelta >= currentMoveVelocity)
			{
				currentMoveDelta = 0.0f;
				
				isMoving = false;
			}
			
			RefreshTransformPosition();			
		}
	}

	/// <summary>
	/// True when the player sits exactly one cell away in a row or column and its current direction
	/// points at the tile.
	/// </summary>
	private bool playerMoveDirectionAnimationHole(PlayerTileObject player, Vector2 tile) {

		if(player.GetTilePosition().y == tile.y) { 
			if(player.GetTilePosition().x + 1.0f == tile.x && player.currentMoveDirection == MoveDirection.RIGHT) {
				return true;
			} else if ((player.GetTilePosition().x - 1.0f) == tile.x && player.currentMoveDirection == MoveDirection.LEFT) {
				return true;
			}
		}

		if(player.GetTilePosition().x == tile.x) {
			if((player.GetTilePosition().y + 1.0f) == tile.y && player.currentMoveDirection == MoveDirection.UP) {
				return true;
			} else if ((player.GetTilePosition().y - 1.0f) == tile.y && player.currentMoveDirection == MoveDirection.DOWN) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// True when the player is on the same row or column and less than one cell away, or at the
	/// same spot; for example, player (2.4, 3) and tile (3, 3) count, but player (2, 3) does not.
	/// </summary>
	private bool playerNearTile(Vector2 player, Vector2 tile) {

		if(player.y == tile.y) { 
			// && binds tighter than ||, so the left side and the right side are tested as two
			// separate pairs.
			if(player.x > tile.x && ((player.x - 1.0f) < tile.x) || player.x < tile.x && (player.x + 1.0f) > tile.x ) {
				return true;
			}
		}
	
		if(player.x == tile.x) {
			if(player.y > tile.y && ((player.y - 1.0f) < tile.y) || player.y < tile.y && (player.y + 1.0f) > tile.y ) {
				return true;
			}
		}

		if(player == tile) {
			return true;
		}

		return false;
	}

	public void RefreshTransformPosition()
	{
		if (tileMap != null)
		{
			// During a step this uses the interpolated cell, so the object slides between cells.
			Vector3 position = tileMap.TranslateIndexToPosition(GetTilePosition());
			
			position.z = transform.position.z;
			
			transform.position = position;

			// Facing is kept in the sign of the x scale: negative while the last direction is
			// LEFT, positive for any other.
			if (currentMoveDirection == MoveDirection.LEFT) {
				transform.localScale = new Vector3(-1 * Mathf.Abs(transform.localScale.x), 1 * transform.localScale.y, 1 * transform.localScale.z);
			} else {
				transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), 1 * transform.localScale.y, 1 * transform.localScale.z);
			}
		}
	}		
	
	protected void UpdateTilePosition()
	{
		var oldX = tileX;
		var oldY = tileY;
		
		switch (currentMoveDirection)
		{
		case MoveDirection.UP:
			tileY += 1;
			break;
		case MoveDirection.DOWN:
			tileY -= 1;
			break;
		case MoveDirection.LEFT:
			tileX -= 1;
			break;
		case MoveDirection.RIGHT:
			tileX += 1;
			break;
		}

		// The step is kept even when it leaves the map; it is only logged.
		if (!tileMap.IsIndexInbound(oldX, oldY) || !tileMap.IsIndexInbound(tileX, tileY))
		{
			Debug.LogWarning("TileObject invalid move " + oldX + "," + oldY + " to " + tileX + "," + tileY);
		}
	}

	public Vector2 GetTilePosition()
	{
		var v = new Vector2(tileX, tileY);

		if (isMoving)
		{
			// The offset runs from one cell behind up to zero; for example, tileX 5 moving RIGHT
			// with delta 0.25 of 1 gives 5 + (0.25 - 1) = 4.25.
			v += TranslateDirection(currentMoveDirection) * ((currentMoveDelta / currentMoveVelocity) - 1.0f);
		}

		return v;
	}

	private Vector2 TranslateDirection(MoveDirection direction)
	{
		var vector = Vector2.zero;

		switch (direction)
		{
		case MoveDirection.UP:
			vector = new Vector2(0.0f, 1.0f);
			break;
		case MoveDirection.DOWN:
			vector = new Vector2(0.0f, -1.0f);
			break;
		case MoveDirection.LEFT:
			vector = new Vector2(-1.0f, 0.0f);
			break;
		case MoveDirection.RIGHT:
			vector = new Vector2(1.0f, 0.0f);
			break;
		}

		return vector;
	}

	public virtual MoveAllowResult IsAllowedToMove(int positionX, int positionY)
	{
		// ALLOWED is returned only for an in-bounds, empty cell; this base version never returns
		// ALLOWED_DEFINITE.
		var result = MoveAllowResult.NOT_ALLOWED;

		if (tileMap.IsIndexInbound(positionX, positionY) && tileMap.tileMap[positionX, positionY] == null)
		{
			result = MoveAllowResult.ALLOWED;
		}

		return result;
	}

	public virtual MoveAllowResult CanMove(MoveDirection direction)
	{
		// Targets the neighbouring cell; NONE leaves the target at the tile's own cell, which is
		// allowed only if that slot is empty.
		var x = tileX;
		var y = tileY;
		
		switch (direction)
		{
		case MoveDirection.UP:
			y += 1;
			break;
		case MoveDirection.DOWN:
			y -= 1;
			break;
		case MoveDirection.LEFT:
			x -= 1;
			break;
		case MoveDirection.RIGHT:
			x += 1;
			break;
		}		
		
		return IsAllowedToMove(x, y);
	}
	
	public virtual void Move(MoveDirection direction, float moveVelocity)
	{
		// Ignored while a step is running or when the target is NOT_ALLOWED; the cell fields are
		// not changed here.
		if (!isMoving && CanMove(direction) != MoveAllowResult.NOT_ALLOWED)
		{
			isMoving = true;
			
			currentMoveDirection = direction;

			currentMoveVelocity = moveVelocity;
			
			currentMoveDelta = 0.0f;			
		}
	}
	
	public void Move(MoveDirection direction)
	{
		Move(direction, moveVelocity);
	}	
}
