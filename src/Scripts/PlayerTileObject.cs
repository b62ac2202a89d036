using UnityEngine;
using System.Collections;
using BH02.Mission;
using MobUI.Manager;

public class PlayerTileObject : TileObject
{
	public bool potionEffect = false;

	private MoveDirection walkDirection = MoveDirection.NONE;
	private bool stepping = false;
	private bool stopAfterStep = false;
	private int walkSteps = 0;
	private TileObject target;
	private TileObject hole;

	public TileObject Hole
	{
		get { return hole; }
	}

	public void ChangeColor(KeyLockColor color)
	{
		tileColor = color;
	}

	public bool IsWalking()
	{
		return walkDirection != MoveDirection.NONE || stepping;
	}

	public void Walk(MoveDirection direction)
	{
		walkDirection = direction;
	}

	public void Place(int x, int y, KeyLockColor color)
	{
		SetTilePosition(x, y);
		RefreshTransformPosition();

		tileColor = color;
		walkDirection = MoveDirection.NONE;
		stepping = false;
		target = null;
		walkSteps = 0;

		// Only a hole can share his cell.
		hole = tileMap.tileMap[x, y];
		tileMap.tileMap[x, y] = this;
	}

	public override MoveAllowResult IsAllowedToMove(int positionX, int positionY)
	{
		if (!tileMap.IsIndexInbound(positionX, positionY))
		{
			return MoveAllowResult.NOT_ALLOWED;
		}

		var tile = tileMap.tileMap[positionX, positionY];

		if (tile == null)
		{
			return MoveAllowResult.ALLOWED;
		}

		switch (tile.tileType)
		{
		case TileType.KEY:
		case TileType.CANDY:
		case TileType.SUPER_POTION:
			return MoveAllowResult.ALLOWED;
		case TileType.LOCK:
			return potionEffect || tile.tileColor == tileColor ? MoveAllowResult.ALLOWED : MoveAllowResult.NOT_ALLOWED;
		case TileType.ROCK:
			return potionEffect ? MoveAllowResult.ALLOWED : MoveAllowResult.NOT_ALLOWED;
		case TileType.HOLE:
			return tile.level > 0 ? MoveAllowResult.ALLOWED : MoveAllowResult.NOT_ALLOWED;
		case TileType.EXIT:
			return MoveAllowResult.ALLOWED_DEFINITE;
		default:
			return MoveAllowResult.NOT_ALLOWED;
		}
	}

	protected override void Update()
	{
		base.Update();

		if (isMoving)
		{
			return;
		}

		if (stepping)
		{
			Arrive();
		}

		var levelManager = LevelManager.GetInstance();

		if (walkDirection != MoveDirection.NONE && levelManager.IsPlaying && !levelManager.OnPauseStatus)
		{
			var result = CanMove(walkDirection);

			if (result == MoveAllowResult.NOT_ALLOWED)
			{
				walkDirection = MoveDirection.NONE;
				EndWalk();
			}
			else
			{
				Step(result);
			}
		}
	}

	private void Step(MoveAllowResult result)
	{
		if (hole)
		{
			hole.level--;
		}

		tileMap.tileMap[tileX, tileY] = hole;
		hole = null;

		Move(walkDirection, RENVINIXLoadSaveManager.HasEinsteinSpeed() ? moveVelocity / 2.0f : moveVelocity);
		UpdateTilePosition();

		target = tileMap.tileMap[tileX, tileY];
		stopAfterStep = result == MoveAllowResult.ALLOWED_DEFINITE;
		stepping = true;
		walkSteps++;
	}

	private void EndWalk()
	{
		MissionSystem.Singleton.SendEvent(MissionActionType.WalkPerfectly, new Hashtable { { "steps", walkSteps }, { "distance", walkSteps } });
		walkSteps = 0;
	}

	private void Arrive()
	{
		stepping = false;

		if (stopAfterStep)
		{
			walkDirection = MoveDirection.NONE;
			EndWalk();
		}

		var tile = target;
		target = null;
		tileMap.tileMap[tileX, tileY] = this;

		if (!tile)
		{
			return;
		}

		switch (tile.tileType)
		{
		case TileType.KEY:
			ChangeColor(tile.tileColor);
			tile.DestroySelf();
			break;
		case TileType.LOCK:
		case TileType.ROCK:
			tile.DestroySelf();
			break;
		case TileType.CANDY:
			LevelManager.GetInstance().CandyAmount++;
			MissionSystem.Singleton.SendEvent(MissionActionType.CollectCoin, new Hashtable { { "Head", MobUILoadSaveManager.Singleton.GetElement<string>("head.equipped") }, { "powerup", potionEffect ? "potions" : "" } });
			tile.DestroySelf();
			break;
		case TileType.SUPER_POTION:
			PlayerBehaviour.Instance.StartPotionEffect();
			tile.DestroySelf();
			break;
		case TileType.HOLE:
			hole = tile;
			break;
		case TileType.EXIT:
			walkDirection = MoveDirection.NONE;
			// The time may run out during the last step.
			if (LevelManager.GetInstance().IsPlaying && MobUILoadSaveManager.Singleton.GetCurrentLevel() + 1 == 50)
			{
				// The world's end: the cutscene shows over the level, then its button shows the victory.
				LevelManager.GetInstance().IsPlaying = false;
				Application.LoadLevelAdditive("CutsceneScene");
			}
			else if (LevelManager.GetInstance().IsPlaying)
			{
				LevelManager.GetInstance().ShowVictory();
			}
			break;
		}
	}
}
