/*
 * Builds the level-select pages for the current world in Awake. It reads that world's level list
 * from the "levels" constants, creates enough page grids for ElementsPage buttons each, and
 * instantiates one button per level. Each button gets its number, lock state and star count from
 * the save data, is parented to its page and has its drag pager wired to the shared indexer.
 * OnDestroy empties and drops both lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MobUI.Manager;

public class SelectLevelGridBehaviour : MonoBehaviour 
{
	public DragPanedPagedIndexerBehaviour DragPanedPagedIndexer;
	public SelectLevelButtonControllerBehaviour ButtonPrefab;
	public UIGrid PagePrefab;
	private List<SelectLevelButtonControllerBehaviour> buttons;
	public List<SelectLevelButtonControllerBehaviour> Buttons
	{
		get
		{
			return buttons;
		}
		set
		{
			buttons = value;
		}
	}
	private List<UIGrid> pages;
	private int totalPages;
	public int TotalElements = 30;
	public int ElementsPage = 15;
	
	void Awake () 
	{
		this.pages = new List<UIGrid>();
		this.buttons = new List<SelectLevelButtonControllerBehaviour>();
		
		int currentWorld = MobUILoadSaveManager.Singleton.GetCurrentWorld();
		ArrayList levels = MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels",string.Format("worlds.{0}.levels",currentWorld));
		// The inspector default of 30 is overwritten by the real level count.
		this.TotalElements = levels.Count;
		
		// Ceiling division: 31 levels with 15 per page gives (31+14)/15 = 3 pages, and 0 levels
		// gives 0 pages. ElementsPage must be nonzero.
		this.totalPages = (this.TotalElements + this.ElementsPage - 1)/this.ElementsPage;
		
		for(int i = 0; i < this.totalPages; i++)
		{
			UIGrid grid = Instantiate(this.PagePrefab, Vector3.zero, Quaternion.identity) as UIGrid;
			grid.name = string.Format("Page {0}", i);
			grid.transform.parent = transform;
			grid.transform.localScale = Vector3.one;
			this.pages.Add(grid);
		}
		
		for(int i = 0; i < this.TotalElements; i++)
		{
			SelectLevelButtonControllerBehaviour selectLevelButton = Instantiate(this.ButtonPrefab, Vector3.zero, Quaternion.identity) as SelectLevelButtonControllerBehaviour;
			// "{0:00}" pads to two digits, so index 0 shows "01" and index 9 shows "10".
			// CurrentLevel stays zero-based.
			selectLevelButton.name = String.Format("{0:00}", i+1);
			selectLevelButton.Text = String.Format("{0:00}", i+1);
			selectLevelButton.CurrentLevel = i;		
			selectLevelButton.IsLocked = !MobUILoadSaveManager.Singleton.IsLevelUnlocked(currentWorld, i);
			selectLevelButton.CurrentStars = MobUILoadSaveManager.Singleton.GetStarsLevel(currentWorld, i);
			// Integer division picks the page: with 15 per page, i = 15 goes to page 1.
			selectLevelButton.transform.parent = this.pages[i/ElementsPage].transform;
			selectLevelButton.transform.localScale = Vector3.one;
			selectLevelButton.transform.localPosition = Vector3.zero;
			selectLevelButton.GetComponentInChildren<DragPanelPager>().indexer = this.DragPanedPagedIndexer;
			this.buttons.Add(selectLevelButton);
		}
	}
	
	void OnDestroy()
	{
		this.pages.Clear();
		this.pages = null;
		this.buttons.Clear();
		this.buttons = null;
	}
}
