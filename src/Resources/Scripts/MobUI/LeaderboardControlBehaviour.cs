/*
 * Hosts the leaderboard state machine and forwards button messages and app pauses to its current
 * state; MScoreInfo pairs a score entry with a flag for the current user. Awake creates the
 * machine. Start then enters the check state, builds the tab list and passes the first tab to
 * ClickTab.
 */
using UnityEngine;
using MobUI.Manager.Data;
using System.Collections.Generic;
using MobUI.Util.FSM;
using MobUI.Leaderboard;
using MobUI.Manager;

public struct MScoreInfo
{
	public bool isCurrentUser;
	public MobUIScoreElement score;
	
	public MScoreInfo(bool isCurrentUser,MobUIScoreElement score)
	{
		this.isCurrentUser = isCurrentUser;
		this.score = score;
	}
}

public class LeaderboardControlBehaviour : MonoBehaviour
{
	public bool IsGeneralScore = true;
	
	public Object PrefabScore;
	
	private Transform gridFriendsScore;
	
	private GameObject currentTab;
	
	private List<GameObject> allTabs;
	
	private MobUIFSM<LeaderboardControlBehaviour> fsm;
	
	public GameObject CurrentTab 
	{
		set
		{
			currentTab = value;
		}
		get
		{
			return currentTab;
		}
	}
	
	public List<GameObject> AllTabs
	{
		set
		{
			allTabs = value;
		}
		get
		{
			return allTabs;
		}
	}
	
	/// <summary>
	/// Cached after the first lookup; if FriendsPanel/Grid is missing, it stays null and the lookup
	/// is tried again on each access.
	/// </summary>
	public Transform GridFriendsScore { 
		get {
			if (gridFriendsScore == null) {
				gridFriendsScore = transform.Find ("FriendsPanel/Grid");
			}
	
	
			return gridFriendsScore;
		}
	}
	
	private void Awake ()
	{
		fsm = new MobUIFSM<LeaderboardControlBehaviour> (this);
	}
	
	private void Start ()
	{
		// InitializeTabs runs after this, so its ClickTab goes to whichever state is current by
		// then, and only the normal state acts on tab clicks.
		fsm.ChangeState (new LeaderboardControlCheckAccountTypeState ());
		
		InitializeTabs ();
	}
	
	private void Update ()
	{	
		if (fsm != null) {
			fsm.Update ();
		}
	}
	
	public void Reset ()
	{
		transform.Find ("Sign").gameObject.SetActiveRecursively (false);
		transform.Find ("Upgrade").gameObject.SetActiveRecursively (false);
		transform.Find ("FriendsPanel").gameObject.SetActiveRecursively (false);
	}
	
	//Message from button
	private void LoginEvent ()
	{
		(fsm.CurrentState as LeaderboardControlBaseState).LoginEvent ();
	}
	
	//Message from button
	private void UpgradeAccountEvent ()
	{
		(fsm.CurrentState as LeaderboardControlBaseState).UpgradeAccountEvent ();
	}
	
	//Message from button
	private void ClickTab (GameObject tab)
	{
		(fsm.CurrentState as LeaderboardControlBaseState).ClickTab (tab);
	}
	
	/// <summary>
	/// Unity passes true when pausing, so FocusApplication runs when the app resumes.
	/// </summary>
	void OnApplicationPause (bool focus)
	{
		if (!focus) {
			if (fsm != null) {
				(fsm.CurrentState as LeaderboardControlBaseState).FocusApplication ();
			}
		}
	}
	
	public void InitializeTabs ()
	{
		allTabs = new List<GameObject> ();
		
		Transform tabsGo = transform.Find ("Tabs");
		
		for (int i = 0; i < tabsGo.GetChildCount (); i++) {
			allTabs.Add (tabsGo.GetChild (i).gameObject);
		}
		
		// If Tabs has no children, indexing allTabs[0] throws.
		currentTab = allTabs [0];
		
		ClickTab (currentTab);
	}
}
