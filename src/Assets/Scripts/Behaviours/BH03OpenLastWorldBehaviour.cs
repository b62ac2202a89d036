/*
 * In Awake, if a last-played world index is saved, moves the panel and its clip range to that
 * world's page and sets the indexer's position to match.
 */
using MobUI.Manager;
using UnityEngine;

public class BH03OpenLastWorldBehaviour : MonoBehaviour {

	

	void Awake()
	{
		if( MobUILoadSaveManager.Singleton.Contains( "lastWorldPlayed" ) )
		{
			int lastWorld = MobUILoadSaveManager.Singleton.GetElement<int>("lastWorldPlayed");
			transform.localPosition = new Vector3( -700f * lastWorld, 54f, -1f );
			this.GetComponent<UIPanel>().clipRange = new Vector4 (lastWorld * 700f, 0f, 1024f, 590f);
			Indexer.Position = lastWorld;
		}
	}

	public DragPanedPagedIndexerBehaviour Indexer;
}
