/*
 * Accumulates a numeric amount from events: each accepted event adds the payload entry named by
 * progressType to current, and the mission completes when current reaches total. current and total
 * are floats restored from and saved to the mission's table, so partial progress survives between
 * sessions.
 */
using System.Collections;
using Data = System.Collections.Hashtable;
using MobUI.Manager;

namespace BH02.Mission
{
    public class ProgressMission : AbstractMission
    {
        private float current;

        private float total;

        private string progressType;

        public ProgressMission(Data data) : base(data)
        {
            if (data.ContainsKey("current"))
            {
                this.current = data.GetElement<float>("current");
            }
            
            if (data.ContainsKey("total"))
            {
                this.total = data.GetElement<float>("total");
            }

            if (data.ContainsKey("progressType"))
            {
                this.progressType = data.GetElement<string>("progressType");
            }
        }

        public override string Description
        {
            get {
                string localDesc = base.Description.Localize();
                // Placeholders {0} and {1} get truncated values, e.g. 12.7 of 50 shows as 12 and
                // 50.
                localDesc = string.Format(localDesc, (int)current, (int)total);

		            return localDesc;
            }
        }

        public override bool IsComplete
        {
            set
            {
                base.IsComplete = value;

                if (value)
                {
                    current = total;
                }
            }
        }

        override
        public bool HandleEvent(MissionActionType action, Data data)
        {
            string key = progressType.ToString();
            // An event without this key changes nothing; data must not be null.
            if (data.ContainsKey(key))
            {
                current += data.GetElement<float>(key);

                MissionSystem.Singleton.Changed = true;

                // E.g. total 1000, current 950 and an event adding 80 gives 1030, which is clamped
                // to 1000 and completes the mission.
                if (current >= total)
                {
                    current = total;
                    IsComplete = true;
                }
            }

            return IsComplete;
        }

        override
        public void HandleReset()
        {
            current = 0;
        }

        override
        public string ToString()
        {
            return string.Format("[Desc={0}, Current={2}, Final={3}, End={1}]", Description, IsComplete, current, total);
        }

        override
        public System.Collections.Hashtable ToHashtable()
        {
            Data["current"] = current;
            return base.ToHashtable();
        }
    }
}
