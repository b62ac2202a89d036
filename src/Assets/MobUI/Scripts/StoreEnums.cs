/*
 * Two enums: back actions (back, close, shop, game) and four directions.
 */
using UnityEngine;

public enum BackType
{
	BACK,
	CLOSE,
	SHOP,
	GAME
}

public enum BringDirection
{
	LEFT,
	RIGHT,
	BOTTOM,
	TOP
}
