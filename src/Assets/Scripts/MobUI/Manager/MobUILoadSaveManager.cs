/*
 * Keeps player progress in Unity PlayerPrefs, writing every value as a string and converting it
 * back on read. An in-memory dictionary holds the current world and level, and that dictionary is
 * not saved. Level and world data use keys of the form "worlds.{world}.levels.{level}.{field}" and
 * are sized from the "levels" constants loaded by MobUIConstantsManager. On first use the
 * singleton seeds PlayerPrefs from the "default" constants. Many getters write a default when
 * their key is missing, so reads can create saved keys, and methods such as FinishLevel and
 * IsWorldUnlocked also unlock levels as a side effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MobUI.Manager
{
	public class MobUILoadSaveManager {
		private static MobUILoadSaveManager singleton;
		private Hashtable currentData;
		/// <summary>
		/// Holds session-only values such as currentWorld and currentLevel; they never reach
		/// PlayerPrefs, and their getters return 0 until they are set on this instance.
		/// </summary>
		private Dictionary<string, System.Object> tempData;

		/// <summary>
		/// Initializes a new instance of the <see cref="MobUI.Manager.MobUILoadSaveManager"/> class.
		/// </summary>
		public MobUILoadSaveManager ()
		{
			tempData = new Dictionary<string, System.Object>();
		}
		
		/// <summary>
		/// Singleton of the MobUILoadSaveManager.
		/// </summary>
		public static MobUILoadSaveManager Singleton {
			get {
				if (singleton == null) {
					singleton = new MobUILoadSaveManager();
					// Defaults are seeded only once, when the instance is first created.
					singleton.LoadDefault();
				}
				return singleton;
			}
		}

		public Hashtable CurrentData {
			get{ return currentData; }
			set{ currentData = value; }
		}
		
		~MobUILoadSaveManager()
		{
			tempData.Clear();
			tempData = null;
		}

		/// <summary>
		/// Copies each top-level entry of the "default" constants file into PlayerPrefs as text,
		/// skipping keys that already exist so saved progress is kept; it does nothing if that file
		/// is absent.
		/// </summary>
		public void LoadDefault(){
			if(!MobUIConstantsManager.Singleton.Contains("default",string.Empty)){ return; }
			
			Hashtable defaultData = MobUIConstantsManager.Singleton.GetElement<Hashtable>("default", string.Empty);

			foreach(string key in defaultData.Keys) {
				if(!Contains(key)){
					SetElement<string>(key,defaultData[key].ToString());
				}
			}	
		}
		
		
		public bool ContainsTemp(string key)
		{
			return tempData.ContainsKey(key);
		}
		
		public void RemoveTempKey(string key)
		{
			tempData.Remove(key);
		}
		
		/// <summary>
		/// The dictionary indexer throws for a missing key, so callers test ContainsTemp first.
		/// </summary>
		public T GetTempElement<T>(string key){
			return (T)Convert.ChangeType(tempData[key],typeof(T));
		}
		
		public void SetTempElement<T>(string key, T element){
			tempData[key]=element;
		}
		
		/// <summary>
		/// Clears all PlayerPrefs, including keys this class never wrote, then reseeds the
		/// defaults; the session values in tempData are kept.
		/// </summary>
		public void Reset(){
			PlayerPrefs.DeleteAll();
			LoadDefault();
		}

		public bool Contains(string key){
			return PlayerPrefs.HasKey(key);
		}

		/// <summary>
		/// Values round-trip through text: SetElement&lt;int&gt;(k, 5) stores "5", and
		/// SetElement&lt;bool&gt; stores "True", which GetElement&lt;bool&gt; converts back.
		/// </summary>
		public T GetElement<T>(string key){
			 return (T)Convert.ChangeType(PlayerPrefs.GetString(key),typeof(T));
		}
		
		public void SetElement<T>(string key,T element) {
			PlayerPrefs.SetString(key,(string)Convert.ChangeType(element,typeof(string)));
		}

		/// <summary>
		/// The currency getters, like the music and sound getters below, save their default (0 or
		/// true) on first read.
		/// </summary>
		public int GetGold(){
			if (!Contains("gold")){
				SetElement<int>("gold",0);
			}
			return GetElement<int>("gold");
		}
		
		public void SetGold(int gold){
				SetElement<int>("gold",gold);
		}
		
		public int GetBucks(){
			if (!Contains("buck")){
				SetElement<int>("buck",0);
			}
			return GetElement<int>("buck");
		}
		
		public void SetBucks(int buck){
				SetElement<int>("buck",buck);
		}

		public bool GetMusic(){
			if (!Contains("music")){
				SetElement<bool>("music",true);
			}
			return GetElement<bool>("music");
		}
		
		public void SetMusic(bool music){
				SetElement<bool>("music",music);
		}
		
		public bool GetSound(){
			if (!Contains("sound")){
				SetElement<bool>("sound",true);
			}
			return GetElement<bool>("sound");
		}
		
		public void SetSound(bool sound){
				SetElement<bool>("sound",sound);
		}
		
		/// <summary>
		/// Combines the session world and level into one 1-based number with a stride of 50 per
		/// world: world 1, level 3 gives 1*50+3+1 = 54.
		/// </summary>
		public int getPlayscapeLevel (){
			return (GetCurrentWorld () * 50) + GetCurrentLevel () + 1;
		}
	
		#region SUB_LEVELS

		public void SetCurrentWorld(int world){
			SetTempElement<int>("currentWorld",world);
		}

		public int GetCurrentWorld(){
			if(ContainsTemp("currentWorld")){
				return GetTempElement<int>("currentWorld");
			}
			return 0;
		}
		
		public int GetTotalLevelsWorld(int world){
			return MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels",string.Format("worlds.{0}.levels",world)).Count;
		}
		
		/// <summary>
		/// Counts three stars per level, e.g. 8 levels give 24.
		/// </summary>
		public int GetTotalStarsWorld(int world){
			return GetTotalLevelsWorld(world)*3;
		}

		/// <summary>
		/// Sums the saved stars over every level of every world, reading one PlayerPrefs key per
		/// level.
		/// </summary>
		public int GetTotalAcquiredStarsGame(){
			int stars = 0;
			ArrayList worldList = MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels","worlds");
			
			for(int index=0;index<worldList.Count;index++){
				stars += GetTotalAcquiredStarsWorld(index);
			}
			
			return stars;
		}

		public int GetTotalAcquiredStarsWorld(int worldIndex){
			int stars = 0;
			
			Hashtable world = MobUIConstantsManager.Singleton.GetElement<Hashtable>("levels",string.Format("worlds.{0}",worldIndex));
			
			int levelCount = world.GetElement<ArrayList>("levels").Count;
			
			for(int levelIndex=0;levelIndex<levelCount;levelIndex++){
				stars += GetStarsLevel(worldIndex,levelIndex);
			}
			
			return stars;
		}

		/// <summary>
		/// This is not a pure query: a saved worldUnlocked flag re-unlocks level 0, and a star
		/// total that meets starsToUnlock also unlocks level 0. The answer is whether the world's
		/// first level is unlocked.
		/// </summary>
		public bool IsWorldUnlocked(int WorldIndex){
			
			string key = string.Format("worlds.{0}.worldUnlocked",WorldIndex);
			
			if(Contains(key) && this.GetElement<bool>(key)){
				UnlockWorld(WorldIndex);
			}
			
			Hashtable world = MobUIConstantsManager.Singleton.GetElement<Hashtable>("levels",string.Format("worlds.{0}",WorldIndex));
			
			int starsToOpen = world.GetElement<int>("starsToUnlock");
			
			if(GetTotalAcquiredStarsGame() >= starsToOpen){
				UnlockLevel(WorldIndex,0,true);
			}
			
			return IsLevelUnlocked(WorldIndex,0);
		}

		public void UnlockWorld(int WorldIndex, bool unlockAllLevels = false){
			string key = string.Format("worlds.{0}.worldUnlocked",WorldIndex);
			
			this.SetElement<bool>(key,true);
			
			Hashtable world = MobUIConstantsManager.Singleton.GetElement<Hashtable>("levels",string.Format("worlds.{0}",WorldIndex));
			
			int levelCount = world.GetElement<ArrayList>("levels").Count;
			// When all levels are requested, a world of 10 levels unlocks indices 0 to 9;
			// otherwise only level 0 is unlocked.
			int unlockLevel =  unlockAllLevels?levelCount:1;
			for(int level=0;level<unlockLevel;level++){
				UnlockLevel(WorldIndex,level,true);
			}
		
		}

		/// <summary>
		/// Keeps the best star count, unlocks the next level only when it lies in the session's
		/// current world, then unlocks the first level of every world whose starsToUnlock the new
		/// total meets. On level 2 of a 5-level world, level 3 is unlocked; on level 4 the next
		/// position is in the following world, so this step unlocks nothing. SetCurrentWorld and
		/// SetCurrentLevel must already hold the level just played.
		/// </summary>
		public void FinishLevel(int worldIndex,int levelIndex,int stars){
			if(MobUILoadSaveManager.Singleton.GetStarsLevel(worldIndex,levelIndex)<stars){
				MobUILoadSaveManager.Singleton.SetCurrentStarsLevel(worldIndex,levelIndex,stars);
			}
			
			int nextLevelUnlocked = Singleton.GetNextLevel();
			int nextWorldUnlocked = Singleton.GetNextWorld();
			
			if(nextWorldUnlocked == GetCurrentWorld()){
				Singleton.UnlockLevel(nextWorldUnlocked,nextLevelUnlocked,true);
			}

			int totalWorldCount = MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels","worlds").Count;
			
			int totalStars = GetTotalAcquiredStarsGame();
			
			for(int world=0; world < totalWorldCount; world++){
				Hashtable worldData = MobUIConstantsManager.Singleton.GetElement<Hashtable>("levels",string.Format("worlds.{0}",world));
				
				int starsToOpen = worldData.GetElement<int>("starsToUnlock");
				
				if(totalStars >= starsToOpen){
					UnlockLevel(world,0,true);
				}
			}
				
		}
		
		
		public void SetCurrentLevel(int level){
			SetTempElement<int>("currentLevel",level);
		}
		
		public int GetCurrentLevel(){
			if(ContainsTemp("currentLevel")){
				return GetTempElement<int>("currentLevel");
			}
			return 0;
		}

		/// <summary>
		/// Advances the session position by one: past a world's last level it moves to level 0 of
		/// the next world, and past the last world it returns -1. With 5 levels, level 2 gives 3
		/// and level 4 gives 0.
		/// </summary>
		public int GetNextLevel(){
			int world = GetCurrentWorld();
			int level = GetCurrentLevel();

			int totalWorldCount = MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels","worlds").Count;
			
			int totalLevels = MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels",string.Format("worlds.{0}.levels",world)).Count;
			
			if(level+1 >= totalLevels){
				world++;
				level = 0;	
			}else{
				level++;
			}
	
			if(world >= totalWorldCount){
				world = -1;
				level = -1;
			}

			return level;
	
		}
		
		/// <summary>
		/// Uses the same stepping as GetNextLevel but returns the world: level 4 of 5 in world 0
		/// gives 1, and it gives -1 after the last world.
		/// </summary>
		public int GetNextWorld(){
			int world = GetCurrentWorld();
			int level = GetCurrentLevel();

			int totalWorldCount = MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels","worlds").Count;
			
			int totalLevels = MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels",string.Format("worlds.{0}.levels",world)).Count;
			
			if(level+1 >= totalLevels){
				world++;
				level = 0;	
			}
	
			if(world >= totalWorldCount){
				world = -1;
				level = -1;
			}

			return world;
	
		}
		
		public void UnlockLevel(int world, int level, bool unlocked){
			
			string key = string.Format("worlds.{0}.levels.{1}.unlocked",world,level);
			
			this.SetElement<bool>(key,unlocked);
		}
		
		public bool IsLevelUnlocked(int world, int level){
			
			string key = string.Format("worlds.{0}.levels.{1}.unlocked",world,level);
			
			return (Contains(key) && this.GetElement<bool>(key));
		}
		
		public int GetStarsLevel(int world, int level){
			
			string key = string.Format("worlds.{0}.levels.{1}.stars",world,level);
			
			if(Contains(key)){
				return this.GetElement<int>(key);
			}
			
			return 0;
		}
		
		public void SetCurrentStarsLevel(int world, int level, int stars){
			
			string key = string.Format("worlds.{0}.levels.{1}.stars",world,level);
			
			this.SetElement<int>(key,stars);
		}
		
		public int GetHighScoreLevel(int world, int level){
			
			string key = string.Format("worlds.{0}.levels.{1}.highscore",world,level);
			
			if(Contains(key)){
				return this.GetElement<int>(key);
			}
			
			return 0;
			
		}
		
		public void SetHighScoreLevel(int world, int level, int highscore){
			
			string key = string.Format("worlds.{0}.levels.{1}.highscore",world,level);
			
			this.SetElement<int>(key,highscore);
			
		}

		/// <summary>
		/// Unlike the per-level getters, this one defaults to 1, not 0, and saves that default.
		/// </summary>
		public int GetLastLevel(){
			
			string key = "player.currentLevel";
			if(!Contains(key)){
				this.SetElement<int>(key,1);
			}
			
			return this.GetElement<int>(key);
		}

		public void SetLastLevel(int level){
			
			string key = "player.currentLevel";
			this.SetElement<int>(key,level);
			
		}

		/// <summary>
		/// Stores the position 1-based as "world-level", e.g. (0, 2) becomes "1-3"; GetLastPlay
		/// returns those 1-based numbers as saved.
		/// </summary>
		public void SetLastPlay(int world, int level){
			
			string key = "player.lastPlay";
			this.SetElement<string>(key,string.Format("{0}-{1}",world+1,level+1));
			
		}

		/// <summary>
		/// A first call saves "1-1" and returns {1, 1}.
		/// </summary>
		public int[] GetLastPlay(){
			string key = "player.lastPlay";
			if(!Contains(key)){
				SetLastPlay(0,0);
			}
			
			string playData = this.GetElement<string>(key);
			
			int world = (int)Convert.ChangeType(playData.Split(new char[]{'-'})[0],typeof(int));
			int level = (int)Convert.ChangeType(playData.Split(new char[]{'-'})[1],typeof(int));
			
			return new int[]{world,level};
		}
		
		
		/// <summary>
		/// Takes the last world in the unbroken run of unlocked worlds starting from 0, then the
		/// last level in the unbroken run of unlocked levels there, as 0-based indices; with
		/// nothing unlocked it returns {0, 0}. Because it calls IsWorldUnlocked, the scan itself
		/// can unlock levels.
		/// </summary>
		public int[] GetLastUnlockedLevel(){
			ArrayList worldList = MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels","worlds");
			
			int selectedWorld = 0;
			
			for(int worldIndex=0;worldIndex<worldList.Count;worldIndex++){
				if(IsWorldUnlocked(worldIndex)){
					selectedWorld = worldIndex;
				}else{
					break;
				}
			}

			ArrayList levelList = MobUIConstantsManager.Singleton.GetElement<ArrayList>("levels",string.Format("worlds.{0}.levels",selectedWorld));
			
			int selectedLevel = 0;
			
			for(int levelIndex=0;levelIndex<levelList.Count;levelIndex++){
				
				if(IsLevelUnlocked(selectedWorld,levelIndex)){
					selectedLevel = levelIndex;
				}else{
					break;
				}
			}

			return new int[]{selectedWorld,selectedLevel};
		}

	#endregion
		
#region Store

		/// <summary>
		/// Returns 0 for an absent key without saving it.
		/// </summary>
		public int GetCurrentUpgradeLevel(string key){
			int currentLevel = 0;

			if(Singleton.Contains(key)){
				currentLevel = Singleton.GetElement<int>(key);
			}
	
			return currentLevel;
		}

#endregion

#region FreeSpin

		/// <summary>
		/// The time is stored as DateTime ticks; with nothing saved it returns now, so
		/// GetRemainTime is about zero.
		/// </summary>
		public long GetNextTimeFreeSpin(){
			string freeSpinKey = "freespin.lastTime";
			
			if(Singleton.Contains(freeSpinKey)){
				return Singleton.GetElement<long>(freeSpinKey);
			}
			
			return DateTime.Now.Ticks;
		}
	
		/// <summary>
		/// Restarts the recharge timer at now plus rechargeBonusSpinTime minutes and adds n to the
		/// saved spin count, e.g. 2 saved spins with n of 1 give 3.
		/// </summary>
		public void InsertFreeSpin(int n = 1){
			string freeSpinKey = "freespin.lastTime";
			
			float value = MobUIConstantsManager.Singleton.GetElement<float>("slotmachine","rechargeBonusSpinTime");
			Singleton.SetElement<long>(freeSpinKey,DateTime.Now.AddMinutes(value).Ticks);
			
			int total = n;
			
			if(Singleton.Contains("spins")){
				total = Singleton.GetElement<int>("spins") + n;
			}
			Singleton.SetElement<int>("spins",total);
		}

		/// <summary>
		/// The result turns negative once the stored time has passed.
		/// </summary>
		public TimeSpan GetRemainTime(){
			DateTime remainDate = new DateTime(GetNextTimeFreeSpin());
			
			return remainDate - DateTime.Now;
		}
		
#endregion   
		
		
#region DailyReward

		public bool ShowDaily(){
			return CheckDailyAvailable();
		}   
		
		/// <summary>
		/// SaveToday stores Today's ticks, so both sides are midnight values and a reward becomes
		/// available from the next calendar day; with no saved date it is available.
		/// </summary>
		public bool CheckDailyAvailable(){
	
			string dateKey = "daily.reward.lastDate";
			
			if(Contains(dateKey)){
						long lastDate = Singleton.GetElement<long>(dateKey);
						
						DateTime currentDate = DateTime.Today;
						DateTime openDate = new DateTime(lastDate);
						
						TimeSpan different = currentDate - openDate;
								
						return different.TotalDays >= 1;
			}
			
			return true;
		}


		/// <summary>
		/// Returns the streak day in the range 0 to 4: yesterday's saved day plus one, wrapping 4
		/// to 0, or 0 when the last open was not exactly yesterday. Read it before SaveToday,
		/// because afterwards the saved date is today and this returns 0.
		/// </summary>
		public int GetCurrentDay() {
		
			int currentDay = 0;

			string lastDayKey = "daily.reward.lastDay";
			
			if(OpennedYesterday()){
				currentDay = Singleton.GetElement<int>(lastDayKey) + 1;
				currentDay %=5;
			}
			
			return currentDay;
		}

		public void SaveToday() {
			int currentDay = 0;

			DateTime today = DateTime.Today;
			
			string lastDayKey = "daily.reward.lastDay";
			
			if(OpennedYesterday()){
				currentDay = Singleton.GetElement<int>(lastDayKey);
				currentDay++;
			}
			currentDay %=5;
			
			Singleton.SetElement<long>("daily.reward.lastDate",today.Ticks);
			Singleton.SetElement<int>(lastDayKey,currentDay);
		}
		
		/// <summary>
		/// True only for a gap of exactly one day, so a missed day resets the streak and a second
		/// open on the same day does not advance it.
		/// </summary>
		public bool OpennedYesterday(){
	
			string dateKey = "daily.reward.lastDate";
			
			if(Contains(dateKey)){
						long lastDate = Singleton.GetElement<long>(dateKey);
						
						DateTime currentDate = DateTime.Today;
						DateTime openDate = new DateTime(lastDate);
						
						TimeSpan different = currentDate - openDate;
								
						return different.TotalDays == 1 ;
			}
			
			return false;
			
		}   
		
#endregion

#region RPG

	/// <summary>
	/// Compares with levels.total from the "rpg" constants, and the saved level starts at 1.
	/// </summary>
	public bool IsRPGLevelMax(){
		return GetRPGLevel() >= MobUIConstantsManager.Singleton.GetElement<int>("rpg","levels.total");
	}


	public int GetRPGLevel(){
			
			string key = "rpg.currentLevel";
			if(!Contains(key)){
				this.SetElement<int>(key,1);
			}
			
			return this.GetElement<int>(key);
		}

		public void SetRPGLevel(int level){
			
			string key = "rpg.currentLevel";
			this.SetElement<int>(key,level);
			
		}

		public int GetRPGLevelStars(){
			
			string key = "rpg.stars";
			if(!Contains(key)){
				this.SetElement<int>(key,0);
			}
			
			return this.GetElement<int>(key);
		}

		public void SetRPGLevelStars(int stars){
			
			string key = "rpg.stars";
			this.SetElement<int>(key,stars);
			
		}
		
		/// <summary>
		/// The stars reset to 0 even when the level is already at the maximum and does not rise.
		/// </summary>
		public void AddRPGLevel(){
			int level = GetRPGLevel();
			if(!Singleton.IsRPGLevelMax()){
				SetRPGLevel(level+1);
			}
			SetRPGLevelStars(0);
		}
		
		
		/// <summary>
		/// Ads default to on, and that default is saved on first read.
		/// </summary>
		public bool HasAds(){
			
			string key = "ads";
			if(!Contains(key)){
				this.SetElement<bool>(key,true);
			}
			
			return this.GetElement<bool>(key);
		}

		public void SetAds(bool ads){
			
			string key = "ads";
			this.SetElement<bool>(key,ads);
			
		}
		
#endregion
	}
}
