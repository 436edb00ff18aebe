/*
 * Top-level scenes, numbered 0 to 3 in order: logo, top, game and quit.
 */
using UnityEngine;

public enum eScene
{
	LOGO,
	TOP,
	GAME,
	QUIT,
}
