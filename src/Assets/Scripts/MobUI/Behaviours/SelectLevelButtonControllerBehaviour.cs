/*
 * A level-select button whose public fields are set by SelectLevelGridBehaviour. Start caches the
 * child objects. Update compares IsLocked, CurrentStars and Text with copies from the previous
 * frame and rebuilds the locked/unlocked children, the label and the three star icons only when
 * one of them changed. LoadSocialAvatars places a player avatar on the left and friend avatars on
 * the right.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MobUI.Manager;

public class SelectLevelButtonControllerBehaviour : MonoBehaviour 
{

	public bool IsLocked;
	public int CurrentLevel;
	public int CurrentStars;
	public string Text;
	public BH03SocialAvatar SocialAvatarPrefab;
	
	private bool wasLocked;
	private int lastStars;
	private string lastText;
	private UILabel label;
	private GameObject locked;
	private GameObject unlocked;
	private SelectLevelButtonBehaviour buttonBehaviour;
	
	private BH03SocialAvatarGroup mSocialAvatarGroupLeft;
	private BH03SocialAvatarGroup mSocialAvatarGroupRight;
	
	/// <summary>
	/// Looks up the child component on first access and caches it. SocialAvatarGroupRight does the
	/// same.
	/// </summary>
	public BH03SocialAvatarGroup SocialAvatarGroupLeft
	{
		get
		{
			if(mSocialAvatarGroupLeft == null)
			{
				mSocialAvatarGroupLeft = this.transform.Find("SocialAvatarGroupLeft").GetComponent<BH03SocialAvatarGroup>();
			}
			return mSocialAvatarGroupLeft;
		}
	}
	
	public BH03SocialAvatarGroup SocialAvatarGroupRight
	{
		get
		{
			if(mSocialAvatarGroupRight == null)
			{
				mSocialAvatarGroupRight = this.transform.Find("SocialAvatarGroupRight").GetComponent<BH03SocialAvatarGroup>();
			}
			return mSocialAvatarGroupRight;
		}
	}
	
	void Start () 
	{
		// These starting values force a refresh on the first Update whenever the button is
		// unlocked, has stars or has non-empty text.
		this.wasLocked = true;
		this.lastStars = 0;
		this.lastText = String.Empty;
		this.locked = this.transform.Find("Locked").gameObject;
		this.unlocked = this.transform.Find("Unlocked").gameObject;
		this.buttonBehaviour = this.unlocked.GetComponent<SelectLevelButtonBehaviour>();
		this.label = this.transform.Find("Unlocked/Label").GetComponent<UILabel>();
		GetComponentInChildren<DragPanelPager>().enabled = true;
	}
	
	void Update () 
	{
		// CurrentLevel is not part of this check. It is pushed to buttonBehaviour every frame
		// instead.
		if(this.wasLocked != this.IsLocked || this.CurrentStars != this.lastStars || this.lastText != this.Text)
		{
			this.locked.SetActiveRecursively(this.IsLocked);
			this.unlocked.SetActiveRecursively(!this.IsLocked);

			this.label.text = this.Text;

			if(!this.IsLocked)
			{
				Transform stars = this.unlocked.transform.Find("Stars");
				// Star i is filled when i < CurrentStars. Example: CurrentStars 2 fills stars 0
				// and 1 and leaves star 2 empty. Any value of 3 or more fills all three.
				for (int i = 0; i < 3; i++)
				{
					Transform empty = stars.GetChild(i).Find("Empty");
					Transform full = stars.GetChild(i).Find("Filled");
					empty.gameObject.active = (i >= this.CurrentStars);
					full.gameObject.active = (i < this.CurrentStars);
				} 
			} 
		}
		// The copies are taken every frame, whether or not a refresh ran, so the next frame
		// compares against current values.
		this.lastText = this.Text;
		this.wasLocked = this.IsLocked;
		this.lastStars = this.CurrentStars;
		this.buttonBehaviour.Level = this.CurrentLevel;

	}
	
	void LoadSocialAvatars(string playerImageUrl = null, List<string> friendsImageUrls = null)
	{
		int currentLevel = MobUILoadSaveManager.Singleton.GetCurrentLevel();
		// The player avatar appears only on the button whose CurrentLevel equals the saved current
		// level.
		if(playerImageUrl!= null && this.CurrentLevel == currentLevel)
		{
			BH03SocialAvatar leftAvatar = Instantiate(SocialAvatarPrefab, Vector3.zero, Quaternion.identity) as BH03SocialAvatar;
			StartCoroutine(leftAvatar.SetAttributes(BH03SocialAvatar.SocialAvatarType.PLAYER, playerImageUrl));
			SocialAvatarGroupLeft.AddSocialAvatar(leftAvatar);
		}
		if(friendsImageUrls != null)
		{
			// Each friend URL creates one avatar in the right group. A null list adds none.
			for(int i = 0; i < friendsImageUrls.Count; i++)
			{
				BH03SocialAvatar friendsAvatar = Instantiate(SocialAvatarPrefab, Vector3.zero, Quaternion.identity) as BH03SocialAvatar;
				StartCoroutine(friendsAvatar.SetAttributes(BH03SocialAvatar.SocialAvatarType.FRIEND, friendsImageUrls[i]));
				SocialAvatarGroupRight.AddSocialAvatar(friendsAvatar);
			}
		}
	}
}
