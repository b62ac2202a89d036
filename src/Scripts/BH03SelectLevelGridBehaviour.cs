/*
 * Builds the level-select grid for the current world in Awake. It counts the world's levels,
 * creates one page per ElementsPage levels, and fills the pages with one button per level. It also
 * scrolls the parent so the page holding the last played level shows first. Each button's prefab
 * is chosen from that level's JSON resource, and its lock state and stars come from the save
 * manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MobUI.Manager;
using MobUI.JSONParser;

public class BH03SelectLevelGridBehaviour : MonoBehaviour 
{
    public DragPanedPagedIndexerBehaviour DragPanedPagedIndexer;
    public SelectLevelButtonControllerBehaviour ButtonPrefab;
    public SelectLevelButtonControllerBehaviour TimeButtonPrefab;
    public UIGrid PagePrefab;

	public DragPanedPagedIndexerBehaviour Indexer;
	
    private List<SelectLevelButtonControllerBehaviour> buttons;
    public List<SelectLevelButtonControllerBehaviour> Buttons
    {
        get { return buttons; }
        set { buttons = value; }
    }

    private List<UIGrid> pages;

    public int TotalElements = 30;
    public int ElementsPage = 15;
    private int totalPages;

    private void Awake()
    {
        pages = new List<UIGrid>();
        buttons = new List<SelectLevelButtonControllerBehaviour>();
		
		var lastPlay = MobUILoadSaveManager.Singleton.GetLastPlay();
		// The stored last-play world and level are one-based; subtracting one makes them
		// comparable with the zero-based current world and button indices.
		var lastWorld = lastPlay[0] - 1;
		var lastLevel = lastPlay[1] - 1;
		
		var currentWorld = MobUILoadSaveManager.Singleton.GetCurrentWorld();
		
		var startLevel = 0;
		
		if (MobUILoadSaveManager.Singleton.GetCurrentWorld() == lastWorld)
		{
			startLevel = lastLevel;
		}
		
		var levels = MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels", string.Format("worlds.{0}.levels", currentWorld));
		
		// The inspector value is replaced by the world's level count.
		TotalElements = levels.Count;

        // Ceiling division, so ElementsPage must be above zero; for example, 31 levels at 15 per
        // page gives (31 + 14) / 15 = 3 pages.
        totalPages = (TotalElements + ElementsPage - 1) / ElementsPage;

		var startPage = startLevel / ElementsPage;

		// For example, last level index 17 gives page 1, so the parent moves 768 units left once
		// and the indexer starts at position 1.
		this.transform.parent.localPosition -= new Vector3(768, 0, 0) * startPage;
		
		Indexer.Position = startPage;

        for (int p = 0; p < totalPages; ++p)
        {
            var page = Instantiate(PagePrefab, Vector3.zero, Quaternion.identity) as UIGrid;
            page.name = string.Format("Page {0}", p);
            page.transform.parent = this.transform;
            page.transform.localScale = Vector3.one;

            pages.Add(page);
        }

        for (int i = 0; i < TotalElements; ++i)
        {
            var prefab = ButtonPrefab;

			// Resource names are one-based in both world and level, so world 0 with index 4 loads
			// Levels/candyLevel.1.5.
			var level = ((TextAsset)Resources.Load(string.Format("Levels/candyLevel.{0}.{1}", currentWorld + 1, i + 1))).text.hashtableFromJson();
			
			if (level.Contains("type") && level["type"].Equals("TIME_LIMIT"))
			{
				prefab = TimeButtonPrefab;
			}

            var button = Instantiate(prefab, Vector3.zero, Quaternion.identity) as SelectLevelButtonControllerBehaviour;
            // Name and label are the two-digit one-based number, such as 05, while CurrentLevel
            // stays zero-based.
            button.name = string.Format("{0:00}", i + 1);
            button.Text = string.Format("{0:00}", i + 1);
            button.CurrentLevel = i;
			button.IsLocked = !MobUILoadSaveManager.Singleton.IsLevelUnlocked(currentWorld, i);
			button.CurrentStars = MobUILoadSaveManager.Singleton.GetStarsLevel(currentWorld, i);
            
			// For example, index 16 with 15 per page lands on the second page.
			button.transform.parent = pages[i / ElementsPage].transform;
            button.transform.localScale = Vector3.one;
            button.transform.localPosition = Vector3.zero;

            button.GetComponentInChildren<DragPanelPager>().indexer = DragPanedPagedIndexer;

			buttons.Add(button);
        }
    }

    private void OnDestroy()
    {
        pages.Clear();
        pages = null;

		buttons.Clear();
		buttons = null;
    }
}
