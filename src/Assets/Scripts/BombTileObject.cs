/*
 * A bomb tile on the tile map. Activate arms it, Update counts up to explosionTime, and Explode
 * then hits the 3×3 block around the tile. That block's keys, locks, rocks and super potions are
 * destroyed, neighbouring bombs are armed, and the player's color is cleared. Armed neighbours run
 * their own timers, so blasts chain outward one delay at a time.
 */
using UnityEngine;



public class BombTileObject : TileObject {

    protected float deltaTime = 0.0f;
    protected float explosionTime = 0.6f;

    protected bool isExploding = false;

    protected override void Start()
    {
        base.Start();
    }

    public bool IsExploding()
    {
        return isExploding;
    }

    public void Activate()
    {
        UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>();
        // Starts the explosion sprite animation on the first grandchild; Update destroys the tile
        // once that animation is no longer playing.
        transform.GetChild(0).GetChild(0).GetComponent<UISpriteAnimation>().enabled = true;
        tileType = TileObject.TileType.ACTIVE_BOMB;

		// Activating a bomb that is already armed keeps its running timer.
		if (!isExploding) {
			isExploding = true;
		}
    }

    protected void OnExplosionComplete(UISprite sprite)
    {
        Destroy(gameObject);
    }
	
    protected override void Update()
    {
        
        // termina animacao de bum
        if (!transform.GetChild(0).GetChild(0).GetComponent<UISpriteAnimation>().isPlaying) {
            // destroi BG
            Destroy(gameObject);
        }

        if (isExploding)
        {
            deltaTime += Time.deltaTime;

            // With explosionTime at 0.6, a 60 fps game reaches this about 36 frames after arming.
            if (deltaTime >= explosionTime)
            {
                Explode();
                isExploding = false;
            }
        }

        base.Update();
    }

    protected void Explode()
    {
        int x = 0;
        int y = 0;

        // i and j each run from -1 to 1, which covers the tile itself and its eight neighbours; a
        // bomb at (4,4) hits (3,3) through (5,5).
        for (int i = -1; i <= 1; i++)
        {
            for (int j = -1; j <= 1; j++)
            {
                x = tileX + i;
                y = tileY + j;

                ExplodeLocation(x, y);
                
            }
        }

    }

    protected void ExplodeLocation(int x, int y)
    {
        // Positions outside the map are skipped, so a bomb on an edge hits fewer cells.
        if (tileMap.IsIndexInbound(x, y))
        {
            TileObject tile = tileMap.tileMap[x, y];

            if (tile != null)
            {
                bool destroy = false;

                switch (tile.tileType)
                {
                    case TileObject.TileType.KEY:
                    case TileObject.TileType.LOCK:
                    case TileObject.TileType.ROCK:
                    case TileObject.TileType.SUPER_POTION:
                        destroy = true;
                        break;

                    // Neighbouring bombs are armed rather than destroyed. The exploding bomb is
                    // already ACTIVE_BOMB, so no case matches its own cell.
                    case TileObject.TileType.INACTIVE_BOMB:

                        BombTileObject bomb = (BombTileObject)tile;
                        bomb.Activate();
                        break;

                    case TileObject.TileType.PLAYER:
                        PlayerTileObject player = (PlayerTileObject)tile;
                        player.ChangeColor(TileObject.KeyLockColor.NONE);
                        break;
                }

                if (destroy)
                {
                    tile.DestroySelf();
                    // Clearing the map cell stops later lookups from reaching the destroyed tile.
                    tileMap.tileMap[x, y] = null;
                }
            }
        }
    }

}
