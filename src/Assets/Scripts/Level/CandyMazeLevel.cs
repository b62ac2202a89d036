/*
 * Loads a level from a JSON text resource and turns it into immutable level and tile records. Load
 * fetches the text asset and MiniJSON decodes it into Hashtables. Parse then reads the level
 * fields and each entry of the tiles array through the Hashtable extension helpers, filling
 * optional fields with defaults.
 */
namespace CandyMaze.Level {
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
  	using System;
	using System.Linq;
  	using Util;
  	using MobUI.Manager;

	using LevelObjects = System.Collections.Generic.List<System.Collections.Hashtable>;
	using SystemObject = System.Object;

	/// <summary>
	/// Extension readers for decoded JSON objects. Numbers are unboxed as double before converting,
	/// so a value boxed as any other type throws InvalidCastException. The conversion to int
	/// truncates, so 2.7 becomes 2.
	/// </summary>
	internal static class MiniJSONHelper {

		/// <summary>
		/// A missing key makes the Hashtable indexer return null, and unboxing null throws, so
		/// optional fields need GetIntOrDefault.
		/// </summary>
		public static int GetInt( this Hashtable table, string key ) {
			return (int)(double)table[key];
		}

		public static int GetIntOrDefault( this Hashtable table, string key, int def ) {
			return table.ContainsKey(key) ? (int)(double)table[key] : def;
		}

		public static float GetFloat( this Hashtable table, string key ) {
			return (float)(double)table[key];
		}

		public static float GetFloatOrDefault( this Hashtable table, string key, float def ) {
			return table.ContainsKey(key) ? (float)(double)table[key] : def;
		}

		public static T GetEnum<T>( this Hashtable table, string key ) {
			return Enums.ParseEnum<T>((string)table[key]);
		}

		public static T GetEnumOrDefault<T>( this Hashtable table, string key, T def ) {
			return table.ContainsKey(key) ? Enums.ParseEnum<T>((string)table[key]) : def;
		}
	}

  	public class CandyTileInfo {
  		internal CandyTileInfo( TileObject.TileType type, int x, int y, int level, float velocity, TileObject.KeyLockColor color ) {
  			this.type = type;
  			this.x = x;
  			this.y = y;
  			this.level = level;
  			this.velocity = velocity;
  			this.color = color;
  		}

      	public readonly TileObject.TileType 	type;
      	public readonly int                 	x;
      	public readonly int                 	y;
      	public readonly int                 	level;
  		public readonly float               	velocity;
  		public readonly TileObject.KeyLockColor color;
	}

	public class CandyLevelInfo {
	  	internal CandyLevelInfo( CandyLevelType type, int width, int height, IEnumerable<CandyTileInfo> tileMap, int tutorial, float timeLimit ) {
	  		this.type = type;
	  		this.width = width;
	  		this.height = height;
	  		// ToList runs the caller's lazy Select here, so every tile is parsed during
	  		// construction and the read-only copy no longer depends on the source sequence.
	  		this.tileMap = tileMap.ToList().AsReadOnly();
	  		this.tutorial = tutorial;
	  		this.timeLimit = timeLimit;
	  	}

      	public readonly CandyLevelType 			type;
      	public readonly int                 	width;
      	public readonly int                 	height;
	    public readonly int                 	tutorial;
	    public readonly float               	timeLimit;
	    public readonly ReadOnlyCollection<CandyTileInfo> 	tileMap;
	}

	// Tile x grows rightward and y upward (TileObject moves UP to tileY + 1).
	public static class CandyLevelReader {

		public static CandyLevelInfo Load( int world, int level ) {
			// For world 1 and level 4 the resource path is Levels/candyLevel.1.4. A missing asset
			// makes Resources.Load return null, and reading asset.text then throws.
			var asset = (TextAsset)Resources.Load(string.Format("Levels/candyLevel.{0}.{1}", world, level));
			return Parse((Hashtable)MiniJSON.jsonDecode(asset.text));
		}

		public static CandyLevelInfo Parse( Hashtable table ) {
			// Each element of the tiles array must be a JSON object; the list constructor
			// enumerates Cast at once, so a wrong element fails here.
			var tiles = new LevelObjects(((ArrayList)table["tiles"]).Cast<Hashtable>());
			// Optional tile fields default to level 3, velocity 1.0 and color NONE; optional level
			// fields default to tutorial 0 and timeLimit 0.
			return new CandyLevelInfo(table.GetEnum<CandyLevelType>("type"), table.GetInt("width"), table.GetInt("height"),
				tiles.Select(tile => new CandyTileInfo(tile.GetEnum<TileObject.TileType>("type"), tile.GetInt("x"), tile.GetInt("y"),
					tile.GetIntOrDefault("level", 3), tile.GetFloatOrDefault("velocity", 1.0f), tile.GetEnumOrDefault("color", TileObject.KeyLockColor.NONE))),
				table.GetIntOrDefault("tutorial", 0), table.GetFloatOrDefault("timeLimit", 0.0f));
		}
	}
}
