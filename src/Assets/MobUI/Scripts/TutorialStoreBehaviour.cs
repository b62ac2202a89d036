/*
 * Runs a guided store tutorial. It collects the section buttons and items that register with it,
 * owns the state machine that steps through the tutorial states, and plays the mask and cursor
 * coroutines that those states start by SendMessage. The click messages OpenSection, OpenItem and
 * BuyItem are forwarded to the current state. Awake destroys the object unless a start request is
 * pending and the tutorial is not yet recorded as complete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MobUI.Util.FSM;
using MobUI.Manager;
using Tutorial.Store;

public class TutorialStoreBehaviour : MonoBehaviour 
{
	public int TutorialSectionIndex;
	public string ItemId;
	public string SaveId;
	public GameObject BuyButton;
	public StoreControlBehaviour StoreControl;
	public UIDraggablePanel DraggablePanel;
	public UIDraggablePanel UpgradableDraggablePanel;
	public GameObject[] OtherButtons;
	public SceneBackControlBehaviour SceneBackControl;
	
	private MobUIFSM<TutorialStoreBehaviour> fsm;
	private List<GameObject> buttonSections = new List<GameObject>();
	private List<GameObject> items = new List<GameObject>();
	private GameObject mask;
	private GameObject cursor;
	private UISprite cursorSprite;
	private GameObject buyButtonItem;
	/// <summary>
	/// Counts running animation coroutines: each one increments it on start and decrements it when
	/// done, so IsAnimating stays true while any of them overlap.
	/// </summary>
	private int isAnimating;
	
	public MobUIFSM<TutorialStoreBehaviour> FSM 
	{
		get {return fsm;}
		set {fsm = value;}
	}
	
	public List<GameObject> ButtonSections
	{
		get {return buttonSections;}
		set {buttonSections = value;}
	}
	
	public List<GameObject> Items
	{
		get {return items;}
		set {items = value;}
	}
	
	public GameObject Mask
	{
		get 
		{		
			if (mask == null)
			{
				mask = transform.Find("Mask Area").gameObject;
			}
			return mask;
		}
	}
	
	public GameObject Cursor 
	{
		get
		{
			if (cursor == null)
			{
				cursor = transform.Find("Cursor").gameObject;
			}
			return cursor;
		}
	}
	
	public UISprite CursorSprite 
	{
		get
		{
			if (cursorSprite == null)
			{
				cursorSprite = Cursor.transform.Find("Sprite").GetComponent<UISprite>();
			}
			return cursorSprite;
		}
	}

	public bool IsAnimating
	{
		get { return isAnimating != 0;}
	}
	
	public GameObject BuyButtonItem
	{
		get {return buyButtonItem;}
		set {buyButtonItem = value;}
	}
	
	// Use this for initialization
	void Awake () 
	{
		isAnimating = 0;
		
		// For default, hide all the mask images.
		foreach (UISprite sprite in Mask.GetComponentsInChildren<UISprite>())
		{
			sprite.color = new Color(1, 1, 1, 0);
		}
		
		// For default, hide the cursor.
		CursorSprite.color = new Color(1, 1, 1, 0);

		// Each flag needs its key present and a true or nonzero value, so a missing key counts as
		// false; a first run with no saved SaveId therefore counts as not completed.
		bool start_tutorial = MobUILoadSaveManager.Singleton.ContainsTemp("tutorial.store.start") && MobUILoadSaveManager.Singleton.GetTempElement<bool>("tutorial.store.start");
		bool tutorial_completed = MobUILoadSaveManager.Singleton.Contains(SaveId) && MobUILoadSaveManager.Singleton.GetElement<int>(SaveId) != 0;
		
		// 튜토리얼이 시작되고 이미 완료했다면 바로 Destroy된다.
		if (start_tutorial)
		{
			// Destroy takes effect later, so the two flags below are still written on this path.
			if (tutorial_completed)
			{
				Destroy(gameObject);
			}
			
			MobUILoadSaveManager.Singleton.SetElement<bool>("tutorial.store", true);
			MobUILoadSaveManager.Singleton.SetTempElement<bool>("tutorial.store.start", false);
		}
		// 강제 종료를 함.
		else
		{
			Destroy(gameObject);
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		SceneBackControl.enabled = false;
		
		MobUIRPGLevelManager.Singleton.GetRewardTutorial("store");
		
		// 튜토리얼을 시작함.
		gameObject.SendMessage("StartTutorial", SendMessageOptions.DontRequireReceiver);
	}

	void Update () 
	{
		if (fsm != null)
		{
			fsm.Update();
		}
	}
	
	void StartTutorial()
	{
		// Until this runs, fsm is null, so Update and NotifyFSM skip their work.
		fsm = new MobUIFSM<TutorialStoreBehaviour>(this);
		fsm.ChangeState(new TutorialStoreSelectSectionState());
	}
	
	void OpenSection()
	{
		(fsm.CurrentState as TutorialStoreBaseState).OpenSection();
	}
	
	void OpenItem()
	{
		(fsm.CurrentState as TutorialStoreBaseState).OpenItem();
	}
	
	void BuyItem()
	{
		(fsm.CurrentState as TutorialStoreBaseState).BuyItem();
	}
	
	public void AddSection(GameObject button)
	{
		buttonSections.Add(button);
		
		NotifyFSM();
	}
	
	public void RemoveSection(GameObject button)
	{
		buttonSections.Remove(button);
		
		NotifyFSM();
	}
	
	public void AddItem(GameObject item)
	{
		items.Add(item);

		NotifyFSM();
	}
	
	public void RemoveItem(GameObject item)
	{
		items.Remove(item);
			
		NotifyFSM();
	}
	
	/// <summary>
	/// Defers a collider refresh to the current state's next Update, so tabs or items that register
	/// or leave during the tutorial get the correct enabled state.
	/// </summary>
	private void NotifyFSM()
	{
		if (fsm != null)
		{
			(fsm.CurrentState as TutorialStoreBaseState).UpdateItem();
		}
	}

	/// <summary>
	/// Tilts the cursor 30 degrees about X over 0.3 s, holds, tilts it back, then waits 0.3 s more,
	/// so the counter stays raised for 0.9 + 0.3 = 1.2 s before the states replay the tap.
	/// </summary>
	IEnumerator PlayCursorAnimation()
	{	
		isAnimating++;
		
		GameObject cursor = transform.Find("Cursor").gameObject;
		
		TweenRotation.Begin(cursor, 0.3f, Quaternion.Euler(30, 0, 0));
		yield return new WaitForSeconds(0.9f);
		TweenRotation.Begin(cursor, 0.3f, Quaternion.Euler(0, 0, 0));
		
		yield return new WaitForSeconds(0.3f);
		
		isAnimating--;
	}
	
	/// <summary>
	/// Fades every mask sprite to opaque white over 0.6 s, starting from the zero alpha that Awake
	/// set.
	/// </summary>
	IEnumerator ShowMask()
	{	
		isAnimating++;
		
		foreach (UISprite sprite in Mask.GetComponentsInChildren<UISprite>())
		{
			TweenColor.Begin(sprite.gameObject, 0.6f, Color.white);
		}
		yield return new WaitForSeconds(0.6f);
		
		isAnimating--;
	}
	
	/// <summary>
	/// Fades the mask sprites back to transparent; the transition state waits for this to finish
	/// before it switches state.
	/// </summary>
	IEnumerator HideMask()
	{	
		isAnimating++;
		
		foreach (UISprite sprite in Mask.GetComponentsInChildren<UISprite>())
		{
			TweenColor.Begin(sprite.gameObject, 0.3f, new Color(1,1,1,0));
		}
		yield return new WaitForSeconds(0.3f);
		
		isAnimating--;
	}
	
	IEnumerator ShowCursor()
	{	
		isAnimating++;
		
		TweenColor.Begin(CursorSprite.gameObject, 1, Color.white);
		yield return new WaitForSeconds(1);
		
		isAnimating--;
	}
	
	/// <summary>
	/// The wait is 0.3 s while the fade takes 0.2 s, so the counter outlasts the tween.
	/// </summary>
	IEnumerator HideCursor()
	{	
		isAnimating++;
		
		TweenColor.Begin(CursorSprite.gameObject, 0.2f, new Color(1,1,1,0));
		yield return new WaitForSeconds(0.3f);
		
		isAnimating--;
	}
}
