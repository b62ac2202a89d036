/*
 * Builds and runs the store screen from the "store" constant Hashtable. Awake reads data, and
 * SetGroups makes one tab button for each group with no "hidden" key, indexed 0 to n-1. Start
 * opens the section stored under the "StoreLoadSection" temp key, or section 0. LoadSection moves
 * the Selected highlight onto that tab and restarts the LoadSectionProcess coroutine. The
 * coroutine replaces the item list one item per frame and selects the first item. Section indices,
 * buttonTabRefList and the visible-group list all share one indexing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MobUI.Manager;
using MobUI.Manager.Data;
using UnityEngine;
using GALBENO;


public class StoreControlBehaviour : MonoBehaviour
{
	public UnityEngine.Object PrefabButton;

	public UnityEngine.Object PrefabItem;

	public StoreItemInfoBehaviour StoreItemInfo;

	public Transform SectionButtons;

	public int MinItemsDrag;

	public GameObject LevelStatusBar;

	public GameObject DraggableItemPanel;

	public GameObject Items;

	public int IAPIndex;

	/// <summary>
	/// Expects a "groups" ArrayList of Hashtables, each read for "name", "image" and "items".
	/// </summary>
	private Hashtable data;

	private Transform items;

	private Transform dragBase;

	private Transform selectedButton;

	private UISprite backgrounSprite;

	private List<StoreItemBehaviour> itemList;

	private List<StoreTabDragButtonBehaviour> buttonTabRefList;

	private DragPanelPager pager;

	private StoreItemBehaviour selectedItem;

	private int currentIndex;

	/// <summary>
	/// Recorded on the first SelectedButton access and reapplied after reparenting, because
	/// changing the parent keeps the world scale and alters the local scale.
	/// </summary>
	private Vector3 selectedScale; 

	public Hashtable Data
	{ 
		get { return this.data; }
		set { this.data = value; } 
	}

	public Transform DragBase
	{
		get
		{
			if(this.dragBase == null)
			{
				this.dragBase = this.transform.Find("ItemsPanel/DragBase");
			}
			
			return this.dragBase;
		}
		
		set { this.dragBase = value; }
	}
	
	public Transform SelectedButton
	{
		get
		{
			// The first access also stores selectedScale, so that value is only valid after this
			// getter has run once; LoadSection relies on that order.
			if(this.selectedButton == null)
			{
				this.selectedButton = this.SectionButtons.transform.Find("Selected");
				this.selectedScale = this.selectedButton.localScale;
			}
			
			return this.selectedButton;
		}
	}

	public UISprite BackgrounSprite
	{
		get
		{
			if(this.backgrounSprite == null)
			{				
				Transform baseTransform = this.transform.Find("Panel/Base");
				
				if(baseTransform != null)
				{
					this.backgrounSprite = baseTransform.GetComponent<UISprite>();
				}
			}
			
			return this.backgrounSprite;
		}
	}

	public DragPanelPager Pager
	{
		get
		{
			if(this.pager == null)
			{
				this.pager = this.DragBase.GetComponent<DragPanelPager>();
			}
			
			return this.pager;
		}
	}

	public List<StoreItemBehaviour> ItemList
	{
		get { return itemList; }
		set { itemList = value; }
	}

	public int CurrentIndex
	{ 
		get { return currentIndex; }
		set { currentIndex = value; }
	}

	public StoreItemBehaviour SelectedItem
	{ 
		get { return selectedItem; }
		set { selectedItem = value; }
	}

	public void Awake()
	{
		// SetGroups must run in Awake so buttonTabRefList is filled before Start calls
		// LoadSection.
		this.StoreItemInfo.StoreControl = this;
		this.itemList = new List<StoreItemBehaviour>();
		this.buttonTabRefList = new List<StoreTabDragButtonBehaviour>();
		this.data = MobUIConstantsManager.Singleton.GetElement<Hashtable>("store",string.Empty);	
		this.selectedItem = null;

			this.SetGroups();
	}

	public void OnDestroy()
	{
		this.itemList.Clear();
		this.buttonTabRefList.Clear();

		this.itemList = null;
		this.buttonTabRefList = null;
	}

	public void Start()
	{				
		int sectionToLoad = 0;
		// The stored value counts visible groups only, just like the tab indices.
		if(MobUILoadSaveManager.Singleton.ContainsTemp("StoreLoadSection"))
		{
			sectionToLoad = MobUILoadSaveManager.Singleton.GetTempElement<int>("StoreLoadSection");
		}	
		this.LoadSection(sectionToLoad);
	}

	public void Update()
	{

	}
	public void UpdateData()
	{
		foreach(StoreItemBehaviour storeItem in this.ItemList)
		{
			storeItem.UpdateData();
		}
	}
	
	#region Virtual Methods
	
	public virtual void LoadItem(StoreItemBehaviour item)
	{
		// Deselects the previous item. A null item leaves nothing selected and does not touch the
		// info panel.
		if(this.selectedItem!=null)
		{
			this.selectedItem.Selected = false;
		}
		this.selectedItem = item;
		if(item!=null)
		{
			this.StoreItemInfo.SetData(this.selectedItem);
			this.selectedItem.Selected = true;
		}
	}

	public void LoadIAPSection()
	{
		this.LoadSection(IAPIndex);

	}	

	public virtual void LoadSection(int index)
	{		
		this.currentIndex = index;		
		
		// index must be below the number of visible tabs, or the list lookup throws.
		this.SelectedButton.transform.parent = buttonTabRefList[this.currentIndex].transform.parent;
		this.SelectedButton.transform.position = buttonTabRefList[this.currentIndex].transform.position;
		this.SelectedButton.transform.localScale = selectedScale;
		this.SelectedButton.GetComponent<UIWidget>().MarkAsChanged();
		
		// Cancels a section that is still loading, so two loads never add items to the grid at the
		// same time.
		this.StopAllCoroutines();
		
		this.StartCoroutine("LoadSectionProcess");
	}
	
	public virtual IEnumerator LoadSectionProcess()
	{		
		// Destroys the previous section's item objects before the list is emptied.
		foreach(StoreItemBehaviour item in itemList)
		{
			NGUITools.Destroy(item.gameObject);
		}		
		
		itemList.Clear();
		selectedItem = null;
		this.StoreItemInfo.Clear();

		// Uses the same "hidden" filter as SetGroups, so currentIndex picks the group that matches
		// its tab.
		ArrayList groups = new ArrayList();
		foreach (Hashtable group in data["groups"] as ArrayList)
		{
			if(!group.ContainsKey("hidden"))
			{
				groups.Add(group);
			}
		}
		ArrayList items = ((Hashtable)groups[currentIndex])["items"] as ArrayList;
		
		this.ReAdjustPanel();		
		
		// Waits one frame after the old items are destroyed and the panel is reset, then starts
		// adding.
		yield return null;

		bool first = true;

		foreach (string id in items)
		{
			// Ids the store manager reports as unavailable are skipped and take no grid slot.
			if(!MobUIStoreManager.Singleton.CheckAvaibleItem(id))
			{				
				continue;
			}
			
			GameObject item = GameObject.Instantiate(this.PrefabItem) as GameObject;
			item.transform.parent = this.Items.transform;			
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			
			StoreItemBehaviour storeItem = item.GetComponent<StoreItemBehaviour>();			
			storeItem.StoreControl = this;
			storeItem.SetData(id);
			
			itemList.Add(storeItem);
			
			// Repositions the grid after each add, so the items are laid out as they appear.
			Items.GetComponent<UIGrid>().Reposition();

			// The first added item is loaded into the info panel; a section with no available ids
			// leaves the panel empty.
			if(first)
			{					
				selectedItem = null;	
				this.StoreItemInfo.Clear();
				if(this.ItemList.Count >0)
				{
					this.LoadItem(itemList[0]);
				}
				first = false;
			}


			// Adds one item per frame, spreading the work over frames.
			yield return null;


		}

		// Dragging is enabled only when there are more than MinItemsDrag items; for example,
		// MinItemsDrag 4 with exactly 4 items leaves it disabled.
		Items.transform.parent.GetComponent<UIDraggablePanel>().enabled = ItemList.Count>this.MinItemsDrag;
	}	
	#endregion
	
	private void SetGroups()
	{
		ArrayList groups = this.data["groups"] as ArrayList;

		// i counts only visible groups, so hidden groups leave no gap in tab indices.
		int i = 0;
		foreach (Hashtable group in groups)
		{
			if(group.ContainsKey("hidden") )
			{
				continue;
			}

			GameObject button = GameObject.Instantiate(this.PrefabButton) as GameObject;	
			button.transform.parent = this.SectionButtons.Find("Buttons");
			button.transform.localScale = Vector3.one;
			button.transform.localPosition = Vector3.zero;

			if(button.transform.Find("Label") != null)
			{
				button.transform.Find("Label").GetComponent<UILabel>().text = group["name"].ToString().Localize();
			}

			UISprite backgrounSprite = button.transform.Find("Component/Background").GetComponent<UISprite>();
			backgrounSprite.spriteName = group["image"] as string;
			backgrounSprite.MakePixelPerfect();
			// Sizes the sprite to its atlas pixels, UV fraction times texture size; for example,
			// width 0.25 of a 512 texture gives 128.
			backgrounSprite.transform.localScale = new Vector3(backgrounSprite.outerUV.width*backgrounSprite.mainTexture.width,backgrounSprite.outerUV.height*backgrounSprite.mainTexture.height,1);
			
			StoreTabDragButtonBehaviour refButton = button.transform.Find("Component").GetComponent<StoreTabDragButtonBehaviour>();
			refButton.Index = i;
			refButton.StoreControl = this;
			this.buttonTabRefList.Add(refButton);
			i++;
		}

		UIGrid grid = this.SectionButtons.GetComponentInChildren<UIGrid>();
		if(grid!=null)
			grid.Reposition();
	}

	/// <summary>
	/// Resets the drag offset and sets both the panel's local y and its clip-range y to 0, so a new
	/// section starts from the same scroll position.
	/// </summary>
	public void ReAdjustPanel()
	{
		this.DraggableItemPanel.GetComponent<UIDraggablePanel>().ResetPosition();
		this.DraggableItemPanel.GetComponent<UIDraggablePanel>().repositionClipping = true;
		
		Vector3 v = this.DraggableItemPanel.transform.localPosition;
		v.y = 0;
		this.DraggableItemPanel.transform.localPosition = v;
		
		UIPanel panel = this.DraggableItemPanel.GetComponent<UIPanel>();
		Vector4 cp = panel.clipRange;
		cp.y = 0;
		panel.clipRange = cp;
	}
}
