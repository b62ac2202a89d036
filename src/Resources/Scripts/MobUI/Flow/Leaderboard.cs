/*
 * States for the leaderboard control's state machine, each acting on the control through Entity.
 * The control forwards button and pause events to the current state, and the base state ignores
 * them by default. The loading state clears old rows and requests scores, then builds new rows in
 * Update once the callback has stored them and hands over to the normal state. The normal state
 * reloads on tab clicks, and a failure goes to the error state, which retries on LoginEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MobUI.Manager.Data;
using MobUI.Manager;
using System;
using MobUI.Util;

namespace MobUI.Leaderboard
{
	public class LeaderboardControlBaseState : MobUI.Util.FSM.MobUIFSMState<LeaderboardControlBehaviour>
	{
		public virtual void LoginEvent()
		{
		}

		public virtual void FocusApplication()
		{
		}

		public virtual void UpgradeAccountEvent()
		{
		}
		
		public virtual void ClickTab(GameObject tab)
		{
		}
	}

	public class LeaderboardControlCheckAccountTypeState : LeaderboardControlBaseState
	{
		public override void Begin ()
		{
			Entity.transform.Find("LoadingLabel").gameObject.SetActiveRecursively(true);
			// StartCoroutine runs CheckIsGuest right away up to its first yield, and state is
			// already set there, so the change to the error state happens during this call.
			Entity.StartCoroutine(CheckIsGuest());
		}
		
		public override void End()
		{
			base.End();
			Entity.transform.Find("LoadingLabel").gameObject.SetActiveRecursively(false);
		}

		public IEnumerator CheckIsGuest()
		{
			LeaderboardControlBaseState state = null;
			
				state = new LeaderboardControlErrorState();
			
			
			while(state == null)
			{
				yield return null;
			}
		
			StateMachine.ChangeState(state);
		}
	}

	public class LeaderboardControlErrorState : LeaderboardControlBaseState
	{
		public override void Begin ()
		{
			Entity.transform.Find("Sign").gameObject.SetActiveRecursively(true);
		}
		
		public override void End()
		{
			Entity.transform.Find("Sign").gameObject.SetActiveRecursively(false);
		}
		
		public override void LoginEvent()
		{
			StateMachine.ChangeState(new LeaderboardControlLoadingState());
		}
	}

	public class LeaderboardControlLoadingState : LeaderboardControlBaseState
	{
		/// <summary>
		/// These are filled by the leaderboard callback, and Update polls scoreElement to know the
		/// data has arrived; loadedScoreElement keeps the rows from being built twice.
		/// </summary>
		private MobUIScoreElement scoreElement;
		
		private List<MobUIScoreElement> listScoreElement;
		
		private bool loadedScoreElement;
		
		public override void Begin ()
		{
			//Remove old scores
			foreach(LeaderboardScoreElementBehaviour score in Entity.GridFriendsScore.GetComponentsInChildren<LeaderboardScoreElementBehaviour>())
			{
				// DestroyImmediate is used rather than Destroy so the rows are gone before
				// Reposition below lays out the grid again.
				MonoBehaviour.DestroyImmediate(score.gameObject);
			}
			
			Entity.GridFriendsScore.GetComponent<UIGrid>().Reposition();
			
			Entity.transform.Find("LoadingLabel").gameObject.SetActiveRecursively(true);
			LoadData();
		}
		
		public override void Update()
		{
			// Rows are built on the first frame after the callback has stored the data, and only
			// once because of the flag.
			if(scoreElement != null && !loadedScoreElement)
			{
				Entity.transform.Find("FriendsPanel").gameObject.SetActiveRecursively(true);
				loadedScoreElement = true;
				
				Entity.transform.Find("LoadingLabel").gameObject.SetActiveRecursively(false);
				
				//Load Scores
				for (int i = 0; i < listScoreElement.Count;i++)
	            {
	                GameObject newScore = (GameObject)MonoBehaviour.Instantiate(Entity.PrefabScore);
	                newScore.transform.parent = Entity.GridFriendsScore;
	                newScore.transform.localScale = Vector3.one;
	                // Each row learns whether it is the current user's by comparing its UID with
	                // the user's own score entry.
	                newScore.SendMessage("SetData", new MScoreInfo(scoreElement.UID == listScoreElement[i].UID, listScoreElement[i]), SendMessageOptions.DontRequireReceiver);
	            }
				
				Entity.GridFriendsScore.GetComponent<UIGrid>().Reposition();
				
				StateMachine.ChangeState(new LeaderboardControlNormalState());
			}
		}

		public override void End()
		{
			Entity.transform.Find("LoadingLabel").gameObject.SetActiveRecursively(false);
		}
		
		public void LoadData()
		{
			//Request data async
			int currentUserScore = 0;
			// Without a saved highscore, the request sends 0 as the current user's score.
			if(MobUILoadSaveManager.Singleton.Contains("highscore"))
			{
				currentUserScore = MobUILoadSaveManager.Singleton.GetElement<int>("highscore");
			}
			
			LeaderboardType leaderBoardType = LeaderboardType.Friends;
			if (Entity.IsGeneralScore) {
				leaderBoardType = LeaderboardType.General;
			}
			
				BHCommunity.Singleton.GetLeaderboardInfo(currentUserScore,
				leaderBoardType,
				(MobUIScoreElement newUserDataScoreElement, List<MobUIScoreElement> newListScoreElement) =>
					{
						// Ignores a callback that arrives after the control has been destroyed,
						// since destroyed Unity objects test false.
						if(!this.Entity || !this.Entity.gameObject)
							return;
						
						this.scoreElement = newUserDataScoreElement;
						this.listScoreElement = newListScoreElement;
					},
				(string error) =>
					{				
						if(!this.Entity || !this.Entity.gameObject)
							return;
					
						StateMachine.ChangeState(new LeaderboardControlErrorState());
					});
		}
	}

	public class LeaderboardControlNormalState : LeaderboardControlBaseState
	{
		public override void ClickTab (GameObject tab)
		{
			Entity.CurrentTab = tab;
			
			// Every tab is told whether it is the selected one; only index 0, the first child
			// under Tabs, selects the general board.
			int index = Entity.AllTabs.IndexOf(Entity.CurrentTab);
			for(int i = 0; i < Entity.AllTabs.Count; i++)
			{
				Entity.AllTabs[i].SendMessage("SetActiveState",(i == index),SendMessageOptions.DontRequireReceiver);
			}
			
			Entity.IsGeneralScore = index == 0;
			
			StateMachine.ChangeState(new LeaderboardControlLoadingState());
		}
	}

	public class LeaderboardControlUpgradeAccountState : LeaderboardControlBaseState
	{
		public override void Begin ()
		{
			Entity.transform.Find("Upgrade").gameObject.SetActiveRecursively(true);
		}
		
		public override void End ()
		{
			Entity.transform.Find("Upgrade").gameObject.SetActiveRecursively(false);
		}
		
		public override void UpgradeAccountEvent ()
		{
		}
		
		/// <summary>
		/// OnApplicationPause raises this when the app resumes, and here it restarts the account
		/// check.
		/// </summary>
		public override void FocusApplication ()
		{
			StateMachine.ChangeState(new LeaderboardControlCheckAccountTypeState());
		}
	}
}
