/*
 * Lazily created shared entry point for popups and the loading overlay. Every Show call forwards
 * to the PopupControlBehaviour on CurrentInstance, so CurrentInstance must be given a GameObject
 * carrying that component before any popup is shown. Loading toggles the LoadingInstance view.
 * LoadScene wraps an asynchronous level load with Loading switched on and then off, running its
 * coroutine on the shared behaviour host.
 */
namespace MobUI.Manager {	
	public class MobUIPopupManager 
	{
		private static MobUIPopupManager singleton;
		private UnityEngine.GameObject currentInstance;		
		private LoadingViewControlBehaviour loadingInstance;
		private bool loading;
		
		public MobUIPopupManager () {			
		}
		
		public static MobUIPopupManager Singleton {
			get {
				if (singleton == null) {
					singleton = new MobUIPopupManager();
				}
				return singleton;
			}
		}
		
		public UnityEngine.GameObject CurrentInstance {
			get {
				return this.currentInstance;
			}
			set {
				this.currentInstance = value;
			}
		}
		
		public bool HasPopupActived {
			get {
				// A popup counts as shown whenever CurrentInstance has at least one child object.
				return this.CurrentInstance.transform.childCount != 0;
			}
		}
		
		public bool Loading {
			get {
				return this.loading;
			}
			set {
				this.loading = value;
				// The flag is stored even when no view is assigned. The view is touched only when
				// one exists and its active state differs from the new value.
				if (this.loadingInstance != null) {
					if (this.loadingInstance.active != value) {
						this.loadingInstance.gameObject.SetActiveRecursively(value);						
					}
					
					// Turning loading off resets the label to the localized default, so text set
					// during one load does not carry into the next.
					if (!this.loading) {
						this.LoadingInstance.SetText("loading".Localize());
					}
					
				}
			}
		}
		
		public LoadingViewControlBehaviour LoadingInstance {
			get {
				return this.loadingInstance;
			}
			set {
				this.loadingInstance = value;
			}
		}
		
		public void ShowAchievement(string id) {
			this.CurrentInstance.GetComponent<PopupControlBehaviour>().ShowAchievementPopup(id);
		}
		
		public void ShowPopup(
			string title = null,
			string text = null,
			string button1Text = null,
			ClickDelegate button1Delegate = null,
			string button2Text = null,
			ClickDelegate button2Delegate = null,
			System.Collections.Generic.List<ImageInfo> images = null,
			bool close = true
			) {			
			this.CurrentInstance.GetComponent<PopupControlBehaviour>().ShowPopup(title, text, button1Text, button1Delegate, button2Text, button2Delegate, images, close);
		}
		
		public UIAlertPopup ShowAlertPopup(
			string title = null,
			string text = null,
			string button1Text = null,
			ClickDelegate button1Delegate = null,
			string button2Text = null,
			ClickDelegate button2Delegate = null,			
			System.Action onDestroy = null
			) {						
			return this.CurrentInstance.GetComponent<PopupControlBehaviour>().ShowAlertPopup(title, text, button1Text, button1Delegate, button2Text, button2Delegate, onDestroy);
		}
		
		public void ShowPromotionalPopup() {
			this.CurrentInstance.GetComponent<PopupControlBehaviour>().ShowPromotionalBlackFriday();
		}
		
		public void ShowLifePopup(bool retry = false) {			
			this.CurrentInstance.GetComponent<PopupControlBehaviour>().ShowLifePopup(retry);
		}
		
		public void LoadScene(string scene) {			
			BHAAPI.Singleton.BHAPIBehaviour.StartCoroutine(this.LoadSceneCoroutine(scene));
		}
		
		private System.Collections.IEnumerator LoadSceneCoroutine(string scene) {			
			// This sets Loading on the shared Singleton instance, and the overlay stays up until
			// the asynchronous load completes.
			Singleton.Loading = true;				
			yield return UnityEngine.Application.LoadLevelAsync(scene);				
			Singleton.Loading = false;	
		}
		
	}
}
