using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CandyMaze.Level;
using MobUI.Manager;
using BH02.Mission;

public class LevelManager : MonoBehaviour
{
		private class Snapshot
		{
				public List<CandyTileInfo> tiles = new List<CandyTileInfo> ();
				public int x, y, candy;
				public TileObject.KeyLockColor color;
				public bool potionEffect;
		}

		private static LevelManager instance;
		public WinControlBehaviour winControl;
		public LoseControlBehaviour loseControl;
		public GameObject timeLevelStart;
		public GameObject[] tutorials = new GameObject[0];
		public bool victorySaved;
		private TileMap tileMap;
		private PlayerTileObject player;
		private Stack<Snapshot> snapshots = new Stack<Snapshot> ();
		private int timeMachineUses;

		public CandyLevelInfo CurrentLevel { get; private set; }
		public int CandyAmount { get; set; }
		public bool IsPlaying { get; set; }
		public bool OnPauseStatus { get; set; }
		public float TimeSpent { get; private set; }
		public bool UnlimitedBombs { get; set; }
		public bool UnlimitedPotions { get; set; }
		public bool UnlimitedTimeMachine { get; set; }

		public static LevelManager GetInstance ()
		{
				if (!instance) {
						var basics = GameObject.Find ("GameBasics");
						instance = basics ? basics.GetComponent<LevelManager> () : null;
				}
				return instance;
		}

		void Awake ()
		{
				instance = this;
				CurrentLevel = CandyLevelReader.Load (GameManager.GetInstance ().GetSelectedWorld (), GameManager.GetInstance ().GetSelectedLevel ());
				timeMachineUses = MobUIConstantsManager.Singleton.GetElement<int> ("constants", "timeMachineUses");
				IsPlaying = CurrentLevel.type != CandyLevelType.TIME_LIMIT && CurrentLevel.tutorial == 0;

				var board = new GameObject ("Board");
				board.transform.parent = transform;
				board.transform.localPosition = Vector3.zero;
				board.AddComponent<BoxCollider> ().size = new Vector3 (CurrentLevel.width, CurrentLevel.height, 1);
				board.AddComponent<GamePlayRegionBehaviour> ();
				tileMap = board.AddComponent<TileMap> ();
				tileMap.Width = CurrentLevel.width;
				tileMap.Height = CurrentLevel.height;

				foreach (var info in CurrentLevel.tileMap) {
						var tile = CreateTile (info);
						if (info.type == TileObject.TileType.PLAYER)
								player = (PlayerTileObject)tile;
				}
				tileMap.PrepareTiles ();
				player.Place (player.tileX, player.tileY, player.tileColor);

				var highlight = new GameObject ("BombHighlight");
				highlight.transform.parent = board.transform;
				highlight.AddComponent<UISprite> ().spriteName = "Game/bomb_highlight";
				var rightPosition = new GameObject ("RightPosition");
				rightPosition.transform.parent = highlight.transform;
				rightPosition.AddComponent<UISprite> ().spriteName = "Game/bomb_highlight_ok";

				var playerBehaviour = board.AddComponent<PlayerBehaviour> ();
				playerBehaviour.player = player;
				playerBehaviour.tileMap = tileMap;
				playerBehaviour.bombHighlight = highlight.AddComponent<BombHighlightManager> ();
				playerBehaviour.bombHighlight.rightPositionHolder = rightPosition;

				// The tutorial panels' own Start turns on their tools: only the level's panel may start.
				for (int i = 0; i < tutorials.Length; i++) {
						tutorials [i].SetActiveRecursively (i + 1 == CurrentLevel.tutorial);
						foreach (var button in tutorials[i].GetComponentsInChildren<TutorialButtonBehaviour>())
								button.ResumeGame = true;
				}
				MissionSystem.Singleton.ResetRun ();
		}

		void Start ()
		{
				if (timeLevelStart && CurrentLevel.type != CandyLevelType.TIME_LIMIT)
						Destroy (timeLevelStart);
		}

		void Update ()
		{
				if (!IsPlaying || OnPauseStatus)
						return;

				TimeSpent += Time.deltaTime;

				if (CurrentLevel.type == CandyLevelType.TIME_LIMIT && TimeSpent >= CurrentLevel.timeLimit) {
						IsPlaying = false;
						MissionSystem.Singleton.SendEvent (MissionActionType.Die);
						MissionSystem.Singleton.SaveStatus ();
						if (loseControl)
								loseControl.gameObject.SetActiveRecursively (true);
				}
		}

		public TileObject CreateTile (CandyTileInfo info)
		{
				var go = new GameObject (info.type.ToString ());
				go.transform.parent = tileMap.transform;
				go.AddComponent<UISprite> ().spriteName = "Game/Tiles/" + info.type.ToString ().ToLower ();

				TileObject tile;
				if (info.type == TileObject.TileType.PLAYER) {
						tile = go.AddComponent<PlayerTileObject> ();
				} else if (info.type == TileObject.TileType.INACTIVE_BOMB || info.type == TileObject.TileType.ACTIVE_BOMB) {
						// BombTileObject plays its explosion at GetChild(0).GetChild(0); it starts when the bomb is activated.
						var explosion = new GameObject ("Explosion");
						explosion.transform.parent = go.transform;
						var animation = new GameObject ("Animation");
						animation.transform.parent = explosion.transform;
						animation.AddComponent<UISprite> ().spriteName = "Game/Explosion/0";
						var spriteAnimation = animation.AddComponent<UISpriteAnimation> ();
						spriteAnimation.framesPerSecond = 10;
						spriteAnimation.loop = false;
						spriteAnimation.enabled = false;
						tile = go.AddComponent<BombTileObject> ();
				} else {
						tile = go.AddComponent<TileObject> ();
				}

				tile.tileMap = tileMap;
				tile.tileType = info.type;
				tile.level = info.level;
				tile.moveVelocity = info.velocity;
				tile.tileColor = info.color;
				tile.SetTilePosition (info.x, info.y);
				tile.RefreshTransformPosition ();
				if (info.type == TileObject.TileType.ACTIVE_BOMB)
						((BombTileObject)tile).Activate ();
				return tile;
		}

		public void TakeSnapshot ()
		{
				var snapshot = new Snapshot ();
				foreach (var tile in tileMap.tileMap) {
						if (tile && tile != player && tile.tileType != TileObject.TileType.ACTIVE_BOMB)
								snapshot.tiles.Add (new CandyTileInfo (tile.tileType, tile.tileX, tile.tileY, tile.level, tile.moveVelocity, tile.tileColor));
				}
				if (player.Hole)
						snapshot.tiles.Add (new CandyTileInfo (player.Hole.tileType, player.tileX, player.tileY, player.Hole.level, player.Hole.moveVelocity, player.Hole.tileColor));
				snapshot.x = player.tileX;
				snapshot.y = player.tileY;
				snapshot.color = player.tileColor;
				snapshot.candy = CandyAmount;
				snapshot.potionEffect = player.potionEffect;
				snapshots.Push (snapshot);
		}

		public bool IsSnapshotAvailable ()
		{
				return snapshots.Count > 0;
		}

		public int GetTimeMachineUsesAvailable ()
		{
				return RENVINIXLoadSaveManager.HasTimeMachine () || UnlimitedTimeMachine ? 99 : timeMachineUses;
		}

		public void LoadSnapshot ()
		{
				if (!IsSnapshotAvailable ())
						return;

				var snapshot = snapshots.Pop ();
				foreach (var tile in tileMap.GetComponentsInChildren<TileObject>()) {
						if (tile != player) {
								tile.gameObject.SetActive (false);
								Destroy (tile.gameObject);
						}
				}
				foreach (var info in snapshot.tiles)
						CreateTile (info);
				tileMap.PrepareTiles ();
				player.Place (snapshot.x, snapshot.y, snapshot.color);
				player.potionEffect = snapshot.potionEffect;
				CandyAmount = snapshot.candy;

				if (!RENVINIXLoadSaveManager.HasTimeMachine () && !UnlimitedTimeMachine)
						timeMachineUses--;
				AchievementManager.Singleton.IncreaseProgress (Achievement.Type.ITEM, 1, new Hashtable { { "targetItem", "TIME_MACHINE" } });
		}

		public void UsePotion ()
		{
				if (!UnlimitedPotions)
						RENVINIXLoadSaveManager.SpendConsumablePotion ();
				AchievementManager.Singleton.IncreaseProgress (Achievement.Type.ITEM, 1, new Hashtable { { "targetItem", "potions" } });
		}

		public void ShowVictory ()
		{
				if (victorySaved)
						return;
				IsPlaying = false;

				var save = MobUILoadSaveManager.Singleton;
				int world = save.GetCurrentWorld ();
				int level = save.GetCurrentLevel ();
				int stars = CandyAmount;

				save.SetTempElement<int> ("candy", stars);
				for (int star = save.GetStarsLevel (world, level) + 1; star <= stars; star++)
						save.SetGold (save.GetGold () + MobUIConstantsManager.Singleton.GetElement<int> ("constants", "starReward." + star));
				save.FinishLevel (world, level, stars);
				MissionSystem.Singleton.SendEvent (MissionActionType.CollectComboCoin, new Hashtable { { "candies", stars } });
				MissionSystem.Singleton.SaveStatus ();

				AchievementManager.Singleton.IncreaseProgress (Achievement.Type.COMPLETELEVEL, 1, new Hashtable { { "targetLevel", save.getPlayscapeLevel () } });
				if (stars == 3)
						AchievementManager.Singleton.IncreaseProgress (Achievement.Type.THREESTAR);
				if (level + 1 == save.GetTotalLevelsWorld (world))
						AchievementManager.Singleton.IncreaseProgress (Achievement.Type.COMPLETEWORLD, 1, new Hashtable { { "targetWorld", world + 1 } });

				victorySaved = true;
				if (winControl) {
						winControl.gameObject.SetActiveRecursively (true);
						winControl.SendMessage ("Show");
				}
		}
}
