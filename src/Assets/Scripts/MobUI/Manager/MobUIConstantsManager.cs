/*
 * A lazily created singleton that, on first use, loads every asset in the Resources "Constants"
 * folder, parses each one's text as JSON and stores the result under the asset name. Lookups join
 * a file name and a dotted key path and pass the result to the JSONParser GetElement extension on
 * the loaded data.
 */
using System;
using System.Collections;
using UnityEngine;
using MobUI.JSONParser;
namespace MobUI.Manager
{
	public class  MobUIConstantsManager 
	{
		private static MobUIConstantsManager singleton;

		private Hashtable data;
		
		public MobUIConstantsManager ()
		{
			data = new Hashtable ();

			UnityEngine.Object[] constants = Resources.LoadAll("Constants");
			foreach( TextAsset constant in constants){
				data[constant.name] = constant.text.hashtableFromJson();
			}
		
		}
		
		public static MobUIConstantsManager Singleton 
		{
			get{
				if(singleton== null){
					singleton = new MobUIConstantsManager();
				}
				return singleton;
			}
		}
		
		public Hashtable Data
		{
			get{return data;}
			set{ data=value;}
		}

		/// <summary>
		/// Returns the screen aspect ratio doubled, e.g. 1920 by 1080 gives about 3.56; Height
		/// instead comes from the balancing constants.
		/// </summary>
		public float Width
		{
			get{return Screen.width * 2f / Screen.height;}
		}

		public float Height
		{
			get{return GetElement<float>("balancing","general.height");}
		}

		/// <summary>
		/// An empty key returns the whole file's table, e.g. ("levels", "worlds") looks up
		/// "levels.worlds" but ("default") looks up just "default".
		/// </summary>
		public T GetElement<T>(string file, string key = ""){
			string elementName = string.Format("{0}.{1}",file,key);
			if(key.Equals(string.Empty)){
				elementName = file;
			}
			return this.data.GetElement<T>(elementName);
		}
		
		public bool Contains(string file, string key = ""){
			string elementName = string.Format("{0}.{1}",file,key);
			if(key.Equals(string.Empty)){
				elementName = file;
			}
			return this.data.ContainsElement(elementName);
		}

		/// <summary>
		/// Reads the .x, .y and .z subkeys under key; GetColor does the same with .r, .g and .b,
		/// and Unity's three-argument Color leaves alpha at 1.
		/// </summary>
		public Vector3 GetVector(string file, string key){
			float x = GetElement<float>(file,key+".x");
			float y = GetElement<float>(file,key+".y");
			float z = GetElement<float>(file,key+".z");
			
			return new Vector3(x,y,z);
		}
		
		public Color GetColor(string file, string key){
			float r = GetElement<float>(file,key+".r");
			float g = GetElement<float>(file,key+".g");
			float b = GetElement<float>(file,key+".b");
			
			return new Color(r,g,b);
		}
	}
}
