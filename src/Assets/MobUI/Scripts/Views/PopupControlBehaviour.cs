/*
 * Spawns popups, alerts, life prompts, achievement banners and a promotional popup as children of
 * this object, and registers this object as the popup manager's current instance while it lives.
 * ShowAchievementPopup queues achievement ids, and Update shows them one at a time, gated by two
 * temporary flags in the load/save manager. Popup spawns share one sequence: instantiate, parent,
 * reset the scale, point the UIAnchor at the camera found in the parents, initialise any
 * BringAnimation, then send Show.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System;

using MobUI.Manager;

public class PopupControlBehaviour : MonoBehaviour {
		
	public GameObject Popup;
	public GameObject AlertPopup;
	public GameObject LifePopup;
	public GameObject AchievementPopup;
	public bool HasCheckPromotionPopup = false, 	//Para saber si se debe o no generar checar la popup de promocion
													//una vez que se instancia la primera vez este control
				Store = false;						//Si esta configurado asi la tienda esta cuidando la instancia vigente

	public GameObject LastInstanceScene;

	/// <summary>
	/// These are shared across all instances. PromotionalCounter counts Awake checks modulo
	/// PromotionalLoop, and PromotionalLoop grows each time the promotion check fires.
	/// </summary>
	static public int PromotionalCounter = 0;
	static public int PromotionalLoop = 5;

	GameObject hudMissionInstance;

	void Awake(){

		if(Store){
			LastInstanceScene = MobUIPopupManager.Singleton.CurrentInstance;
		}

	
		MobUIPopupManager.Singleton.CurrentInstance = gameObject;

		if(HasCheckPromotionPopup){
			CheckPromotionPopup();
		}
	}

	void OnDestroy(){

		// The current instance is cleared or restored only if it still points here, so an instance
		// registered later is left alone.
		if(MobUIPopupManager.Singleton.CurrentInstance == this.gameObject){
			if(Store){
				MobUIPopupManager.Singleton.CurrentInstance = LastInstanceScene;
			} else 
			{
				MobUIPopupManager.Singleton.CurrentInstance = null;		
			}
		}
	}

	void Update(){

		if(FILO==null){
			FILO = new Stack<string>();
		}

		
		
		// Seeds both flags as false the first time, so the reads below always find a value.
		if(!MobUILoadSaveManager.Singleton.ContainsTemp("AchievementShow"))
		{
			MobUILoadSaveManager.Singleton.SetTempElement<bool>("AchievementShow", false);
		}

		if(!MobUILoadSaveManager.Singleton.ContainsTemp("hasCutSceneActived"))
		{
			MobUILoadSaveManager.Singleton.SetTempElement<bool>("hasCutSceneActived", false);
		}
		
		// Shows at most one achievement per frame, and none while one is already up or a cut scene
		// is active. AchievementShow is set true here and must be reset elsewhere before the next
		// one appears. Because the queue is a stack, the most recently queued id is shown first.
		if(FILO.Count>0 && !MobUILoadSaveManager.Singleton.GetTempElement<bool>("AchievementShow") && !MobUILoadSaveManager.Singleton.GetTempElement<bool>("hasCutSceneActived"))
		{ 		
			Debug.Log("Achievement");
			MobUILoadSaveManager.Singleton.SetTempElement<bool>("AchievementShow", true);
			DisplayAchievement(FILO.Pop());
		}
		
	}

	Stack<string> FILO = new Stack<string>();

	public void ShowPopup(string title, string text, string button1Text, ClickDelegate button1Delegate, string button2Text, ClickDelegate button2Delegate, List<ImageInfo> images, bool close){
		GameObject popupInstance = Instantiate(Popup) as GameObject;
		popupInstance.transform.parent = transform;
		popupInstance.transform.localScale = Vector3.one;
		popupInstance.GetComponent<UIAnchor>().uiCamera = NGUITools.FindInParents<Camera>(popupInstance);
		BringAnimation anim = popupInstance.GetComponent<BringAnimation>();
		if(anim){
			// Initialize must run before Show. It records the prefab's on-screen offset and moves
			// the popup off-screen, so the Show tween slides it back in.
			anim.Initialize();
		}
		popupInstance.SendMessage("Show", SendMessageOptions.DontRequireReceiver);

		popupInstance.GetComponent<UIPopup>().SetData(title, text, button1Text, button1Delegate, button2Text, button2Delegate, images, close);	
	}

	void DisplayAchievement(string Id)
	{
		GameObject go = Instantiate(AchievementPopup) as GameObject;
		hudMissionInstance = go;

		go.GetComponent<AchievementInterface>().fillAchievement(Id);
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;	
	}

	public void ShowAchievementPopup(string Id){
		FILO.Push(Id);
	}
	
    public UIAlertPopup ShowAlertPopup(string title, string text, string button1Text, ClickDelegate button1Delegate, string button2Text, ClickDelegate button2Delegate, Action onDestroy){
		GameObject popupInstance = Instantiate(AlertPopup) as GameObject;
		popupInstance.transform.parent = transform;
		popupInstance.transform.localScale = Vector3.one;
		popupInstance.GetComponent<UIAnchor>().uiCamera = NGUITools.FindInParents<Camera>(popupInstance);
		BringAnimation anim = popupInstance.GetComponent<BringAnimation>();
		if(anim){
			anim.Initialize();
		}
		popupInstance.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		UIAlertPopup alert = popupInstance.GetComponent<UIAlertPopup>();
		alert.SetData(title, text, button1Text, button1Delegate, button2Text, button2Delegate, onDestroy);	
		return alert;
	}

	public GameObject ShowLifePopup(bool retry){
		GameObject popupInstance = Instantiate(LifePopup) as GameObject;
		popupInstance.transform.parent = transform;
		popupInstance.transform.localScale = Vector3.one;
		if(retry){
			popupInstance.BroadcastMessage("SetRetry", SendMessageOptions.DontRequireReceiver);
		}
		popupInstance.GetComponent<UIAnchor>().uiCamera = NGUITools.FindInParents<Camera>(popupInstance);
		BringAnimation anim = popupInstance.GetComponent<BringAnimation>();
		if(anim){
			anim.Initialize();
		}
		popupInstance.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		return popupInstance;	
	}

	public void ShowPromotionalBlackFriday(){

		if(CheckPromotionAvailable()){
		var pop = Instantiate(Resources.Load("Promotions/BlackFriday/Promotion")) as GameObject;
		pop.transform.parent = transform;
		pop.transform.localScale = Vector3.one;
		pop.transform.localPosition = new Vector3(0,0,-100);	
		}
	}	

	private void CheckPromotionPopup(){
		// Example with PromotionalLoop 5: counts 0 to 3 pass. At 4 the promotion is checked and
		// the loop grows by 2 to 7, then the counter becomes (4+1)%7 = 5, so the next check fires
		// when it reaches 6.
		if((PromotionalCounter%PromotionalLoop) == (PromotionalLoop-1)){
			ShowPromotionalBlackFriday();
			PromotionalLoop += (int)(PromotionalLoop*0.5f);
		} 

		PromotionalCounter = (PromotionalCounter+1)%PromotionalLoop;
	}


	bool CheckPromotionAvailable(){ 
		// Reads the first two entries of a configured period as month/day/year strings. It reports
		// whether local time falls in that range, with the start included and the end excluded.
		ArrayList arrp =  MobUIConstantsManager.Singleton.GetElement<ArrayList>("periods", "valentineflashsale");
		DateTime st = DateTime.ParseExact(arrp[0].ToString(), "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
		DateTime ed = DateTime.ParseExact(arrp[1].ToString(), "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
		DateTime ah = DateTime.Now;
		return ah >= st && ah < ed;
	}
	
}
