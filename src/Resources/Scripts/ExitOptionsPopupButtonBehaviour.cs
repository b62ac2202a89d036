/*
 * Quits the application when the attached button is clicked.
 */
using UnityEngine;
using GALBENO;

public class ExitOptionsPopupButtonBehaviour : MonoBehaviour {

	private bool isClicked = false;
	
	//to avoid 'double click'
	private System.DateTime lastClick = System.DateTime.MinValue;
	
	private void OnClick()
	{
		Application.Quit();
	}
}
