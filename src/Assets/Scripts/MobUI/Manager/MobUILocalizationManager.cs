/*
 * A lazily created singleton that loads one JSON localization table from Resources on the first
 * access to Language and answers string lookups from it. The Localize extension lets any key
 * string fetch its text through this singleton.
 */
using System;
using System.Collections;
using UnityEngine;
using MobUI.JSONParser;
namespace MobUI.Manager
{	
	
	public class MobUILocalizationManager
	{
		private static MobUILocalizationManager singleton;

		private Hashtable language;
		
		public MobUILocalizationManager ()
		{
		}
		
		public static MobUILocalizationManager Singleton 
		{
			get{
				if(singleton==null){
					singleton = new MobUILocalizationManager();
				}
				
				return singleton;
			}
		}
		
		public Hashtable Language
		{
			get{
				if(language == null){
					LoadDefaultLanguage();	
				}
				return language;
			}
		}

		/// <summary>
		/// Loads the default language.
		/// </summary>
		public void LoadDefaultLanguage()
		{

			string language = UnityEngine.Application.systemLanguage.ToString();
			
			string languagePath = string.Format("Localization/{0}",language);
			
			UnityEngine.Object localization = Resources.Load(languagePath);
			
			// The file name comes from Unity's system language, e.g. "Localization/French", and
			// any language without a file falls back to English.
			if(localization == null){
				localization = Resources.Load("Localization/English");	
			}

			this.language = (localization as TextAsset).text.hashtableFromJson();
		}
		
		
		public string GetElement(string key){
			return this.Language.GetElement<string>(key);
		}
		
	}
}

public static class StringExtensions 
{
	/// <summary>
	/// Treats the string as a lookup key, not as text to translate: "menu.title".Localize() returns
	/// the table entry for that key.
	/// </summary>
	public static string Localize (this string element)
	{
		return MobUI.Manager.MobUILocalizationManager.Singleton.GetElement(element);
	}
}
