/*
 * Draws a Catalog button that calls ShowMoreGames, overlapped by a label showing the screen DPI
 * and current resolution.
 */
using UnityEngine;

public class TestCatalogBehaviour : MonoBehaviour 
{

	private void OnGUI()
	{
		if (GUI.Button(new Rect(10,10,150,100), "Catalog"))
		{
			BHCommunity.Singleton.ShowMoreGames();
		}
		
		GUI.Label(new Rect(10,10,150,200), "DPI " + Screen.dpi + " Resolution " + Screen.currentResolution.ToString());
	}
}
