/*
 * Shows the string stored under PersistKey on a UILabel every 15th frame. A missing key is saved
 * as "0" and shown that way, and any exception is swallowed, so the label keeps its last text.
 */
using System;
using UnityEngine;
using MobUI.Manager;

public class StoreDataDisplayBehaviour : MonoBehaviour 
{	
	public string PersistKey;
	
	private UILabel label;

	// Use this for initialization
	void Start () 
	{
		this.label = this.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(UnityEngine.Time.frameCount % 15 == 0)
		{		
			try
			{	
				if(MobUILoadSaveManager.Singleton.Contains(PersistKey))
				{
					this.label.text = MobUILoadSaveManager.Singleton.GetElement<string>(PersistKey);
				}
				else
				{
					MobUILoadSaveManager.Singleton.SetElement(PersistKey,"0");
					this.label.text = "0";
				}
			}
			catch(Exception)
			{ 
				
			}
		}
	}
}
