/*
 * One world card on world select. Initialize runs once from Awake or OnFocus: it caches the
 * children, reads the title and starsToUnlock from the "levels" constants and finds the shared
 * UnlockBar and unlock button. UpdateData pulls lock state and star counts from the save data, and
 * UpdateElements applies them to the children and labels. OnFocus acts only on focus changes and
 * points the shared unlock button at this world. Update polls every 30 frames and re-runs the
 * focus logic when the lock state flips.
 */
using System;
using UnityEngine;
using MobUI.Manager;

public class SelectWorldWorldElementBehaviour : MonoBehaviour 
{
	public int Index;
	public bool IsLocked;
	public int CurrentStars;
	public int StarsToUnlock;
	public int TotalStars;
	private bool initialized;
	private UILabel starsLabel;
	private UILabel lockLabel;
	private UILabel titleLable;	
	private bool wasFocused;
	private GameObject lockedComponent;
	private GameObject unlockedComponent;
	private GameObject playButton;
	private GameObject Unlockbar;
	
	private SelectWorldUnlockButtonBehaviour unlockButton;
	
	
	void Awake()
	{
		this.Initialize();
	}
	
	void OnFocus(bool IsFocused)
	{
		// Initialize is idempotent, so calling it here has the references cached whichever of
		// Awake or OnFocus runs first.
		this.Initialize();

		if(IsFocused != this.wasFocused)
		{
			if(IsFocused == true)
			{
				this.playButton.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
				this.unlockButton.WorldIndex = this.Index;
				// Enabled mirrors IsLocked, so clicking the shared unlock button does nothing for
				// an unlocked world.
				this.unlockButton.Enabled = this.IsLocked;
				this.unlockButton.World = this;
				this.Unlockbar.SendMessage((this.IsLocked == true) ? "Show" : "Hide",SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				this.playButton.SendMessage("Hide",SendMessageOptions.DontRequireReceiver);
			}
		}
		this.wasFocused = IsFocused;
	}
	
	
	public void Update()
	{
		// Polls on every 30th frame, such as frames 30 and 60. A lock change, for example a
		// purchase, clears wasFocused and calls OnFocus(true) to refresh the buttons and the bar.
		if(Time.frameCount%30 == 0)
		{
			bool previousState = this.IsLocked;
			this.UpdateData();
			this.UpdateElements();
			if(previousState != this.IsLocked)
			{
				this.wasFocused = false;
				this.OnFocus(true);
			}
		}
	}
	
	/// <summary>
	/// Called after an unlock purchase. It refreshes data and visuals, then forces OnFocus(true) to
	/// be treated as a new focus.
	/// </summary>
	public void ResetFocus()
	{
		this.UpdateData();
		this.UpdateElements();
		this.wasFocused = false;
		this.OnFocus(true);
	}
	
	public void UpdateData()
	{
		this.IsLocked = !MobUILoadSaveManager.Singleton.IsWorldUnlocked(this.Index);
		this.TotalStars = MobUILoadSaveManager.Singleton.GetTotalStarsWorld(this.Index);
		this.CurrentStars = MobUILoadSaveManager.Singleton.GetTotalAcquiredStarsWorld(this.Index);
	}
	
	private void UpdateElements()
	{
		// SetActiveRecursively is called only when the active flag differs from the wanted state.
		// The unlocked check uses == because that child's wanted state is the opposite of
		// IsLocked.
		if(this.IsLocked != this.lockedComponent.active)
		{
			this.lockedComponent.SetActiveRecursively(this.IsLocked);
		}
		if(this.IsLocked == this.unlockedComponent.active)
		{
			this.unlockedComponent.SetActiveRecursively(!this.IsLocked);
		}
		
		if(this.IsLocked)
		{
			// Shows the starsToUnlock constant, not a count of the stars still missing.
			this.lockLabel.text = StarsToUnlock.ToString();
		}
		else
		{
			this.starsLabel.text = string.Format("{0}/{1}",CurrentStars,TotalStars);
		}
	}
		
	private void Initialize()
	{
		if(this.initialized == false)
		{
			this.titleLable = transform.Find("Title").GetComponent<UILabel>();
			this.titleLable.text = MobUIConstantsManager.Singleton.GetElement<string>("levels",string.Format("worlds.{0}.name",this.Index));
			this.StarsToUnlock = MobUIConstantsManager.Singleton.GetElement<int>("levels",string.Format("worlds.{0}.starsToUnlock",this.Index));
			this.starsLabel = transform.Find("Unlocked/Stars/Text").GetComponent<UILabel>();
			this.lockLabel = transform.Find("Locked/Label").GetComponent<UILabel>();
			this.lockedComponent = transform.Find("Locked").gameObject;
			this.unlockedComponent = transform.Find("Unlocked").gameObject;
			this.playButton = this.unlockedComponent.transform.Find("PlayButton").gameObject;
			this.playButton.GetComponent<SelectWorldPlayButtonBehaviour>().World = this.Index;
			this.Unlockbar = transform.Find("../../../UnlockBar").gameObject;
			this.unlockButton = this.Unlockbar.GetComponentInChildren<SelectWorldUnlockButtonBehaviour>();
			// Starting as focused means a first OnFocus(true) changes nothing until focus is lost
			// and regained, or until ResetFocus runs.
			this.wasFocused = true;
			this.UpdateData ();
			this.UpdateElements ();
			this.initialized = true;
		}
	}
}
