/*
 * Base of every mission type. It reads common fields and a list of constraints from a config
 * hashtable, and it lets an incoming game event through only when the action matches, the mission
 * is still open and every constraint passes. Progress counting is left to subclasses through
 * HandleEvent and HandleReset. MissionSystem calls SendEvent for each event, ResetRun between runs
 * and ToHashtable when saving. The hashtable given to the constructor is kept and written back
 * into, so config and saved state share one table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MobUI.Manager;
using MobUI.JSONParser;
using Data = System.Collections.Hashtable;
using UnityEngine;

namespace BH02.Mission
{
    public abstract class AbstractMission : ICloneable
    {
        private string id;

        private int stars;

        private MissionActionType action;

        private int levelRequired;

        private string texture;
        private string description;

        private bool isComplete;

        private bool isOnTheSameRun;

        private List<IMissionConstraint> constraints;

        private Data data;

        public AbstractMission(Data data)
        {
            this.data = data;

            this.constraints = new List<IMissionConstraint>();

            // Every key is optional; a missing one leaves the field at its default (null, 0 or
            // false).
            if (data.ContainsKey("id"))
            {
                this.id = data.GetElement<string>("id");
            }

            if (data.ContainsKey("stars"))
            {
                this.stars = data.GetElement<int>("stars");
            }
            if (data.ContainsKey("action"))
            {
                // Enum.Parse is case-sensitive here and throws on a name that MissionActionType
                // does not define.
                this.action = (MissionActionType)Enum.Parse(typeof(MissionActionType), data.GetElement<string>("action"));
            }
            if (data.ContainsKey("texture"))
            {
                this.texture = data.GetElement<string>("texture");
            }
            if (data.ContainsKey("description"))
            { 
                this.description= data.GetElement<string>("description"); 
            }
            if (data.ContainsKey("samerun"))
            {
                this.isOnTheSameRun = data.GetElement<bool>("samerun");
            }
			if (data.ContainsKey("complete"))
			{
				this.isComplete = data.GetElement<bool>("complete");
			}

            if (data.ContainsKey("level"))
            {
                this.levelRequired = data.GetElement<int>("level");
            }

            // An empty list lets the loop run unchanged when "constraints" is absent; each entry
            // must be a hashtable with a "type" key.
            ArrayList constraintsData = new ArrayList();
            if (data.ContainsKey("constraints"))
            {
                constraintsData = data.GetElement<ArrayList>("constraints");
            }
            foreach (Data d in constraintsData)
            {
                constraints.Add(MissionFactory.MakeConstraint(d));
            }
        }

        #region properties
        public string Id { get {  return this.id; } set {  this.id = value; } }

        /// <summary>
        /// Ids have the form "group/element", so "a/b" gives GroupID "a" and ElementID "b";
        /// ElementID needs at least one '/' or the [1] index throws.
        /// </summary>
        public string GroupID { get { return this.id.Split('/')[0]; } }
        public string ElementID { get { return this.id.Split('/')[1]; } }

        public int Stars { get { return this.stars; } set { this.stars = value; } }

        public MissionActionType Action { get { return this.action; } set { this.action = value; } }

        public virtual bool IsComplete { get { return this.isComplete; } set { this.isComplete = value; } }

        /// <summary>
        /// Compares exact types, so a subclass of HeadMissionConstraint would not count;
        /// MissionSystem uses this to avoid picking a head mission while one is active.
        /// </summary>
        public bool HasHeadConstraint { get { 
                bool hasHead = false;
                foreach (IMissionConstraint c in Constraints)
                {
                    if (c.GetType() == typeof(HeadMissionConstraint))
                    {
                        hasHead = true;
                    }
                }
                return hasHead;
            }
        }

        public string DescriptionId { get { return this.description; } }

        public virtual string Description { get { return this.description; } }

        public string TexturePath { get { return string.Format("Content/Mission/{0}", this.texture); } }

        /// <summary>
        /// Loads on every access; the as-cast yields null when the asset is missing or is not a
        /// Texture.
        /// </summary>
        public Texture Texture { get { return Resources.Load(TexturePath) as Texture; } }

        public bool IsOnTheSameRun { get { return this.isOnTheSameRun; } set { this.isOnTheSameRun = value; } }

        public List<IMissionConstraint> Constraints { get { return this.constraints; } set { this.constraints = value; } }

        public int LevelRequired { get { return levelRequired; } set { levelRequired = value; } }

        public Data Data { get { return this.data; } set { this.data = value; } }
        #endregion

        /// <summary>
        /// Subclasses return IsComplete and completed missions reject all events here, so this is
        /// true only on the event that completes the mission, and listeners fire once per
        /// completion.
        /// </summary>
        public bool SendEvent(MissionActionType action, Data data)
        {
            if (!IsComplete && Action == action && CheckConstraints(data))
            {
                return HandleEvent(action, data);
            }
            return false;
        }

        /// <summary>
        /// Progress is cleared only for missions that must be done within one run and are still
        /// open; constraint state is cleared for every mission.
        /// </summary>
        public void ResetRun()
        {
            if (isOnTheSameRun && !isComplete)
            {
                HandleReset();
            }
            
            foreach (IMissionConstraint constraint in constraints)
            {
                constraint.Reset();
            }
        }

        #region virtual methods
        public virtual bool HandleEvent(MissionActionType action, Data data)
        {
            return false;
        }

        public virtual void HandleReset()
        {
        }
        #endregion

        /// <summary>
        /// Uses &amp;= rather than stopping at the first false, so every constraint sees every
        /// event; stateful ones such as OutDistanceMissionConstraint track inside and outside
        /// across calls. An empty list passes.
        /// </summary>
        public bool CheckConstraints(Data data)
        {
            bool check = true;
            foreach (IMissionConstraint constraint in Constraints)
            {
                check &= constraint.Check(data);
            }
            return check;
        }

        public override string ToString()
        {
            return string.Format("[Id={0}, Star={1}, Action={2}, Descrip={4}, Constrain={5}, End={3}]", Id, Stars, Action, IsComplete, Description, Constraints);
        }

        /// <summary>
        /// Mutates and returns the shared table, not a copy.
        /// </summary>
        public virtual Data ToHashtable()
        {
            data["complete"] = this.isComplete;
            return data;
        }

        public object Clone()
        {
            // The JSON round trip gives a deep copy, so the clone never touches this mission's
            // table; the copy starts incomplete at zero progress. It is null when "type" names no
            // known mission.
            Hashtable newData = data.toJson().hashtableFromJson();
            newData["complete"] = false;
            newData["current"] = 0;
            return MissionFactory.MakeMission(newData);
        }
    }
}
