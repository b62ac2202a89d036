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
		var cIndex = lastPlay[0] - 1;
		var lIndex = lastPlay[1] - 1;
		
		var currentWorld = MobUILoadSaveManager.Singleton.GetCurrentWorld();
		
		var currentPage = 0;
		
		if (MobUILoadSaveManager.Singleton.GetCurrentWorld() == cIndex)
		{
			currentPage = lIndex;
		}
		
		var levels = MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels", string.Format("worlds.{0}.levels", currentWorld));
		
		TotalElements = levels.Count;

        totalPages = (TotalElements + ElementsPage - 1) / ElementsPage;

		var startPage = currentPage / ElementsPage;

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
            var pref = ButtonPrefab;

			var level = ((TextAsset)Resources.Load(string.Format("Levels/candyLevel.{0}.{1}", currentWorld + 1, i + 1))).text.hashtableFromJson();
			
			if (level.Contains("type") && level["type"].Equals("TIME_LIMIT"))
			{
				pref = TimeButtonPrefab;
			}

            var prefab = Instantiate(pref, Vector3.zero, Quaternion.identity) as SelectLevelButtonControllerBehaviour;
            prefab.name = string.Format("{0:00}", i + 1);
            prefab.Text = string.Format("{0:00}", i + 1);
            prefab.CurrentLevel = i;
			prefab.IsLocked = !MobUILoadSaveManager.Singleton.IsLevelUnlocked(currentWorld, i);
			prefab.CurrentStars = MobUILoadSaveManager.Singleton.GetStarsLevel(currentWorld, i);
            
			prefab.transform.parent = pages[i / ElementsPage].transform;
            prefab.transform.localScale = Vector3.one;
            prefab.transform.localPosition = Vector3.zero;

            prefab.GetComponentInChildren<DragPanelPager>().indexer = DragPanedPagedIndexer;

			buttons.Add(prefab);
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
