/*
 * Keeps up to three active missions, restores them from the save store, picks replacements and
 * forwards game events to them. A lazily created singleton loads on first access: saved missions
 * that still exist and are localized are kept, and empty slots are filled by SetNextMission.
 * SetNextMission derives a star budget, filters and scores the mission catalog, then draws one
 * candidate weighted by stars. The Changed flag, set by missions when progress moves and by slot
 * changes, decides whether SaveStatus writes anything. Seen missions are stored separately and
 * steer scoring toward unseen groups and missions.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using MobUI.JSONParser;
using MobUI.Manager;
using Data = System.Collections.Hashtable;

namespace BH02.Mission
{
    public class MissionSystem
    {

        private static MissionSystem singleton;

        private List<AbstractMission> currentMissions;

        private List<AbstractMission> allMissions;

        private List<Action<AbstractMission>> listeners;

        private bool changed;

        public MissionSystem()
        {

            listeners = new List<Action<AbstractMission>>();
            currentMissions = new List<AbstractMission>();

            Load();
        }

        public static MissionSystem Singleton
        {
            get
            {
                // The first access builds the instance, which runs Load, so the save, constants
                // and localization managers must be usable by then.
                if (singleton == null)
                {
                    singleton = new MissionSystem();
                }
                return singleton;
            }
        }

        public static bool IsInitialized
        {
            get
            {
                return singleton != null;
            }
        }

        public List<AbstractMission> CurrentMissions
        {
            get
            {
                return currentMissions;
            }
            set
            {
                currentMissions = value;
            }
        }

        public List<AbstractMission> AllMissions
        {
            get
            {
                // The catalog is built once per instance from the constant "missions"/"list"; each
                // name loads the text asset "Data/Missions/{name}" and becomes that mission's id.
                // Reset does not rebuild it.
                if (allMissions == null)
                {
                    allMissions = new List<AbstractMission>();

                    ArrayList missions = MobUIConstantsManager.Singleton.GetElement<ArrayList>("missions", "list");

                    foreach (string m in missions)
                    {
                        Data jsonData = (Resources.Load(string.Format("Data/Missions/{0}", m)) as TextAsset).text.hashtableFromJson();
                        jsonData["id"] = m;
                        allMissions.Add(MissionFactory.MakeMission(jsonData));
                    }
                }
                return allMissions;
            }
        }

        public HashSet<string> MissionsSeen
        {
            get 
            {
                // A new set is read from the save store on each access, so adding to it has no
                // effect until MarkMission writes the list back.
                HashSet<string> missionSeen = new HashSet<string>();

                if(MobUILoadSaveManager.Singleton.Contains("missionseen")){
                    ArrayList missionSeenConstants = MobUILoadSaveManager.Singleton.GetElement<string>("missionseen").arrayListFromJson();
                    foreach (string m in missionSeenConstants)
                    {
                        missionSeen.Add(m);
                    }
                }

                return missionSeen;
            }
        }

		public HashSet<string> GroupSeen
		{
			get 
			{ 
                HashSet<string> groupSeen = new HashSet<string>();

                foreach (string mission in MissionsSeen)
                {
                    // A group counts as seen once any of its missions is seen; the group is the id
                    // part before the first '/'.
                    groupSeen.Add(mission.Split('/')[0]);
                }
                return groupSeen;
            }
        }

        public bool Changed { get { return this.changed; } set { this.changed = value; } }

        public List<Action<AbstractMission>> Listeners { get { return this.listeners; } set { this.listeners = value; } }

        #region methods
        public void Clear()
        {
            listeners = new List<Action<AbstractMission>>();
            currentMissions = new List<AbstractMission>();
        }

        public void Reset()
        {
            Clear();
            Load();
        }

        /// <summary>
        /// A null payload fails every constraint, so only missions without constraints can advance
        /// on it.
        /// </summary>
        public void SendEvent(MissionActionType action, Data data = null)
        {
            foreach (AbstractMission m in currentMissions)
            {
                bool complete = m.SendEvent(action, data);
                // Listeners run while the list is being enumerated, so they must not add, remove
                // or replace current missions, e.g. through ChangeMission, or the enumeration
                // throws.
                if (complete)
                {
                    foreach (Action<AbstractMission> a in listeners)
                    {
                        a(m);
                    }
                }
            }
        }

        public void SaveStatus()
        {
            if (Changed)
            {
                // Each entry is the mission's own table with its progress and "complete" written
                // in, so Load can rebuild the mission from it.
                ArrayList missionsData = new ArrayList();
                
                foreach (AbstractMission m in CurrentMissions)
                {
                    missionsData.Add(m.ToHashtable());
                }
                
                MobUILoadSaveManager.Singleton.SetElement<string>("currentMissions", missionsData.toJson());
				Changed = false;
            }
        }

		public void ResetRun()
		{
            foreach(AbstractMission m in currentMissions)
            {
                m.ResetRun();
            }
        }

        public AbstractMission ChangeMission(AbstractMission mission)
        {
            // mission must be in the current list, or IndexOf gives -1 and the slot lookup fails.
            // When no candidate is found, the old mission stays and is returned.
            int index = currentMissions.IndexOf(mission);
            SetNextMission(index);

            return CurrentMissions[index];
        }
        #endregion

        #region next missions logic
        private void Load()
        {
            currentMissions.Clear();

            if (MobUILoadSaveManager.Singleton.Contains("currentMissions"))
            {
                ArrayList missionsData = MobUILoadSaveManager.Singleton.GetElement<string>("currentMissions").arrayListFromJson();

                // A saved mission is dropped when its id is no longer in the catalog or its
                // description key has no localization, and the gaps are filled below.
                foreach (Data missionData in missionsData)
                {
                    AbstractMission m = MissionFactory.MakeMission(missionData);
                    if (CheckMission(m))
                    {
                        currentMissions.Add(m);
                    }
                }

                // Fills slots from the current count up to three, with each call appending one
                // mission.
                for (int i = currentMissions.Count; i < 3; i++)
                {
                    SetNextMission(i);
                }

            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    SetNextMission(i);
                }
            }

            // Persists only if a slot was filled or progress changed.
            SaveStatus();

        }

        private bool CheckMission(AbstractMission mission)
        {
            bool descriptionExists = AllMissions.Find(m => { return m.Id.Equals(mission.Id); })!=null;
            bool localizationExists = MobUILocalizationManager.Singleton.Language.ContainsElement(mission.DescriptionId);
            Debug.Log(mission.Id + " Valid:" + descriptionExists + " Localized:" + localizationExists);
            return descriptionExists && localizationExists;
        }

        private void SetNextMission(int index)
        {
            AbstractMission lastMission = null;
            if (currentMissions.Count > index)
            {
                lastMission = currentMissions[index];
            }

            // lastMission is null when filling a new slot at the end; otherwise it is the mission
            // being replaced, and its group and stars affect the candidate search.
            AbstractMission newMission = GetNextMission(lastMission);
            if (newMission == null)
            {
                // With no candidate, the slot is left as it was.
                return;
            }
            MarkMission(newMission);
            if (currentMissions.Count > index)
            {
                currentMissions.RemoveAt(index);             
            }

            // The inserted object is the catalog instance from AllMissions itself.
            currentMissions.Insert(index, newMission);
            changed = true;
        }

        private AbstractMission GetNextMission(AbstractMission lastMission)
        {

            string lastMissionId = null;
            if (lastMission != null)
            {
                lastMissionId = lastMission.Id;
            }

            //Calculat the remaining misision stars..
            int level = MobUILoadSaveManager.Singleton.GetRPGLevel();
            int levelMissionStars = MobUIConstantsManager.Singleton.GetElement<int>("rpg", "levels." + level + ".missionSumStars");
            int remainingMissionStar = 0;
      
            foreach (AbstractMission m in currentMissions)
            {
                remainingMissionStar += m.Stars;
            }

            // Each of the three slots that is still empty reserves one star.
            remainingMissionStar += Mathf.Max(3 - currentMissions.Count, 0);

            if (lastMission != null)
            {
                remainingMissionStar -= lastMission.Stars;
            }
            else
            {
                remainingMissionStar--;
            }

            // E.g. a budget of 9 with current missions of 3, 2 and 4 stars, replacing the 2-star
            // one: remaining is 9 - 2 = 7, so the new mission may have up to 2 stars. Filling the
            // first slot of an empty list: remaining is 0 + 3 - 1 = 2, so up to 7.
            int maxStars = levelMissionStars - remainingMissionStar;
            
            // When the other slots have already used up the budget, one-star missions are still
            // allowed and a warning is logged.
            if (maxStars < 1)
            {
                maxStars = 1;
                Debug.LogWarning("The constraints for next mission are wrong");
            }
            
            List<AbstractMission> sortedFilteredMissions = SortAndFilterMissions(maxStars);
            
            return SelectNextMission(sortedFilteredMissions);
        }

        /// <summary>
        /// Pairs a candidate with its score, used only for sorting inside SortAndFilterMissions.
        /// </summary>
        private class WeightedMission{
			public int Weight;
			public AbstractMission Mission;
			
			public WeightedMission(int weight, AbstractMission mission)
			{
				this.Weight = weight;
				this.Mission = mission;
			}
		}

        /// <summary>
        /// Rewrites the whole seen list as a JSON array under "missionseen"; because a set is used,
        /// an id is never stored twice.
        /// </summary>
        public void MarkMission(AbstractMission mission)
        {
            HashSet<string> missionSeen = this.MissionsSeen;
            missionSeen.Add(mission.Id);

            ArrayList missions = new ArrayList();

            foreach (string m in missionSeen)
            {
                missions.Add(m);
            }
            MobUILoadSaveManager.Singleton.SetElement<string>("missionseen", missions.toJson());
        }

        private List<AbstractMission> SortAndFilterMissions(int maxStars)
        {
            int level = MobUILoadSaveManager.Singleton.GetRPGLevel();

            List<AbstractMission> missions = new List<AbstractMission>();

            bool hasHeadConstraint = false;
            // The mission being replaced still counts here, because it is still in the list.
            foreach(AbstractMission m in CurrentMissions)
            {
                if (m.HasHeadConstraint)
                {
                    hasHeadConstraint = true;
                }
            }

            //filters
            foreach (AbstractMission m in AllMissions)
            {
                // A candidate must come from a group that no current mission uses, including the
                // one being replaced, fit the star cap and the player's level; a head mission is
                // skipped while any current mission has a head constraint.
                if (IsNotFromGroupCurrentMission(m.GroupID) && m.Stars <= maxStars && level >= m.LevelRequired)
                {
                    if(!m.HasHeadConstraint || !hasHeadConstraint)
                    {
                       missions.Add(m);
                    }
                }
            }

            List<WeightedMission> weightedMissions = new List<WeightedMission>();
            foreach(AbstractMission m in missions)
            {
                weightedMissions.Add(new WeightedMission(0, m));
            }

			//weighted
			HashSet<string> groupSeen = this.GroupSeen;
            HashSet<string> missionSeen = this.MissionsSeen;

			bool hasHead = false, isNewGroup = false, isNewMission = false;
            // Scores: an unseen group adds 50, plus 100 more if the mission has a head constraint,
            // and an unseen mission id adds 25, so scores range from 0 to 175; a seen group with
            // an unseen mission scores 25.
            int headWeight = 100, groupWeight = 50, missionWeight = 25; 
            
            foreach (WeightedMission weightedMission in weightedMissions)
            {
                hasHead = weightedMission.Mission.HasHeadConstraint;
                isNewGroup = !groupSeen.Contains(weightedMission.Mission.GroupID);
                isNewMission = !missionSeen.Contains(weightedMission.Mission.Id);

                if (hasHead && isNewGroup)
                {
                    weightedMission.Weight += headWeight;
                }

                    if(isNewGroup)
                    {
                weightedMission.Weight += groupWeight;
                    }
                    
				if(isNewMission)
				{
                    weightedMission.Weight += missionWeight;
				}

			}
		
            // Ascending order puts the highest score last; only the missions tied at that score
            // are returned.
            weightedMissions.Sort((WeightedMission x, WeightedMission y) => {
                return x.Weight-y.Weight;
            });

            List<AbstractMission> bestChoices = new List<AbstractMission>();

            if (weightedMissions.Count > 0)
            {

				int bestChoiceWeight = weightedMissions[weightedMissions.Count-1].Weight;
				List<WeightedMission> bestChoiceList = weightedMissions.FindAll(m => m.Weight == bestChoiceWeight);

				foreach(WeightedMission weighted in bestChoiceList){
					bestChoices.Add(weighted.Mission);
                }

            }
            return bestChoices;
        }

        private bool IsNotACurrentMission(string id)
        {
            bool idNotExists = true;
            foreach (AbstractMission m in currentMissions)
            {
                idNotExists &= !m.Id.Equals(id);
            }
            return idNotExists;
        }

        private bool IsNotFromGroupCurrentMission(string groupID)
        {
            bool groupNotExists = true;
            foreach (AbstractMission m in currentMissions)
            {
                groupNotExists &= !m.GroupID.Equals(groupID);
            }
            return groupNotExists;
        }

        private AbstractMission SelectNextMission(List<AbstractMission> missions)
        {
            int sum = 0;
            foreach (AbstractMission m in missions)
            {
                sum += m.Stars;
            }

            // Random.Range with int arguments excludes the maximum, so selected lies in [0, sum).
            int selected = UnityEngine.Random.Range(0, sum);

            AbstractMission mission = missions.Count > 0 ? missions[0] : null;
            foreach (AbstractMission m in missions)
            {
                // Star-weighted draw: with stars 1 and 3 the sum is 4, a draw of 0 picks the first
                // and 1 to 3 pick the second. If nothing goes below zero, as with all zero stars,
                // the first candidate is kept; an empty list yields null.
                selected -= m.Stars;
                if (selected < 0)
                {
                    mission = m;
                    break;
                }
            }
            return mission;
        }

        #endregion

    }
}
