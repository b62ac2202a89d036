using UnityEngine;
using CandyMaze;

[RequireComponent (typeof (MeshRenderer))]
/*
 * Classe controladora do background do jogo.
 * No inicio do jogo, o material do fundo é atualizado com a textura correta dependendo do mundo atual
 */
public class BackgroundTileController : MonoBehaviour {
	
	public Material[] materials;

	void Awake ()
	{
		// Worlds are numbered from 1 here, so world 1 uses materials[0]. If no material exists for
		// the world, the renderer keeps its current material.
		int world = GameManager.GetInstance ().GetSelectedWorld ();
		if (materials.Length > world - 1) {
			GetComponent<MeshRenderer>().material = materials[world - 1];
		}
	}

}
