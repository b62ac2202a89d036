using UnityEngine;
using System.Collections;
using CandyMaze.Level;

public class PlayerBehaviour : MonoBehaviour
{
		private static PlayerBehaviour instance;
		public PlayerTileObject player;
		public TileMap tileMap;
		public BombHighlightManager bombHighlight;
		public bool BombTutorial;
		private bool bombDrag;

		public static PlayerBehaviour Instance {
				get { return instance; }
		}

		void Awake ()
		{
				instance = this;
		}

		private bool IsPlaying ()
		{
				var levelManager = LevelManager.GetInstance ();
				return levelManager.IsPlaying && !levelManager.OnPauseStatus;
		}

		void OnDrag (Vector2 delta)
		{
				if (!IsPlaying () || bombDrag || player.IsWalking ())
						return;

				TileObject.MoveDirection direction;
				if (Mathf.Abs (delta.x) > Mathf.Abs (delta.y))
						direction = delta.x > 0 ? TileObject.MoveDirection.RIGHT : TileObject.MoveDirection.LEFT;
				else
						direction = delta.y > 0 ? TileObject.MoveDirection.UP : TileObject.MoveDirection.DOWN;

				if (player.CanMove (direction) != TileObject.MoveAllowResult.NOT_ALLOWED) {
						LevelManager.GetInstance ().TakeSnapshot ();
						player.Walk (direction);
				}
		}

		public void StartBombDrag ()
		{
				if (!IsPlaying ())
						return;
				bombDrag = true;
				bombHighlight.SetDragActive (true);
		}

		public void StartPotionEffect ()
		{
				player.potionEffect = true;
		}

		void Update ()
		{
				if (!bombDrag)
						return;

				// The touch NGUI last hit, in world space, gives the cell under it.
				var index = tileMap.TranslatePositionToIndex (UICamera.lastHit.point);
				int x = Mathf.RoundToInt (index.x);
				int y = Mathf.RoundToInt (index.y);
				bool empty = GamePlayRegionBehaviour.Hover && tileMap.IsIndexInbound (x, y) && tileMap.tileMap [x, y] == null;

				bombHighlight.transform.position = tileMap.TranslateIndexToPosition (new Vector2 (x, y));
				bombHighlight.SetRightPosition (empty);

				if (Input.GetKey (KeyCode.Mouse0))
						return;

				bombDrag = false;
				bombHighlight.SetDragActive (false);

				if (empty && IsPlaying ()) {
						tileMap.tileMap [x, y] = LevelManager.GetInstance ().CreateTile (new CandyTileInfo (TileObject.TileType.ACTIVE_BOMB, x, y, 0, 1.0f, TileObject.KeyLockColor.NONE));

						if (!BombTutorial && !LevelManager.GetInstance ().UnlimitedBombs)
								RENVINIXLoadSaveManager.SpendConsumableBomb ();
						AchievementManager.Singleton.IncreaseProgress (Achievement.Type.ITEM, 1, new Hashtable { { "targetItem", "bombs" } });
				}
		}
}
