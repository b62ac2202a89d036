/*
 * Store tab button that keeps a store tutorial's section list in step with the tabs that exist. It
 * registers itself on Awake and unregisters on destroy, finding the tutorial by the GUITutorial
 * tag and doing nothing when none is found. A click sets two temporary flags and loads the section
 * at Index through StoreControl.
 */
using UnityEngine;
using GALBENO;

public class StoreTabDragButtonBehaviour : MonoBehaviour 
{
	public StoreControlBehaviour StoreControl;
	public int Index;

	// Use this for initialization
	void Awake () 
	{
		GameObject tutorial_go = GameObject.FindGameObjectWithTag("GUITutorial");
		if (tutorial_go != null)
		{
			TutorialStoreBehaviour tutorial = tutorial_go.GetComponent<TutorialStoreBehaviour>();
			if (tutorial != null)
			{
				tutorial.AddSection(gameObject);
			}
		}
	}
	
	void OnClick() 
	{
		MobUI.Manager.MobUILoadSaveManager.Singleton.SetTempElement<bool>("PlayscapeAnalyticsBuyAnything", true);
		MobUI.Manager.MobUILoadSaveManager.Singleton.SetTempElement<string>("PlayscapeOutaftertryBuy", string.Empty);		
		StoreControl.LoadSection(Index);
		// Only Index 2 also clears a temp value and logs an analytics path built from the loaded
		// scene index, the current coins and the gold.
		if (Index == 2)
		{
			MobUI.Manager.MobUILoadSaveManager.Singleton.SetTempElement<string>("playscapeGetMoreBucksFromMoney", string.Empty);		
			PlayscapePlugin.Singleton.Analytics(string.Format("Price1/Store/Src{0}/GetMoreBucks/Enter/Coins{1}/Bucks{2}", Application.loadedLevel, PlayscapePlugin.Singleton.CurrentCoins, MobUI.Manager.MobUILoadSaveManager.Singleton.GetGold()));
		}
	}
	
	void OnDestroy()
	{
		GameObject tutorial_go = GameObject.FindGameObjectWithTag("GUITutorial");
		if (tutorial_go != null)
		{
			TutorialStoreBehaviour tutorial = tutorial_go.GetComponent<TutorialStoreBehaviour>();
			if (tutorial != null)
			{
				tutorial.RemoveSection(gameObject);
			}
		}
	}
}
