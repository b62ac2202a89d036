/*
 * Counts matching events: each event that passes the base checks adds one to current, and the
 * mission completes when current reaches total. current and total come from the config table, and
 * current is saved back through ToHashtable.
 */
using System.Collections;
using Data = System.Collections.Hashtable;

using MobUI.Manager;

namespace BH02.Mission
{
    public class CountElementMission : AbstractMission
    {
        private int current;

        private int total;

        public CountElementMission(Data data) : base(data)
        {
            if (data.ContainsKey("current"))
            {
                this.current = data.GetElement<int>("current");
            }

            if (data.ContainsKey("total"))
            {
                this.total = data.GetElement<int>("total");
            }
        }

        public override string Description {
            get {
                // Only a multi-step mission gets its counter filled in; with total 1 or less the
                // localized text is returned unformatted.
                string localDesc = base.Description.Localize();

                if (total > 1)
                {
                    localDesc = string.Format(localDesc, current, total);
                }

                return localDesc;
            }
        }

        public override bool IsComplete
        {
            set
            {
                base.IsComplete = value;

                // Forcing completion also shows the counter as full, e.g. 3 of 3.
                if (value)
                {
                    current = total;
                }
            }
        }
        
        override
        public bool HandleEvent(MissionActionType action, Data data)
        {

            // The payload is not read; e.g. with total 3 and current 2 this event makes 3, so the
            // mission completes and returns true.
            current++;
            
            MissionSystem.Singleton.Changed = true;
                
            if (current >= total)
            {
                current = total;
                IsComplete = true;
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
            return string.Format("[Desc={0}, Current={2}, Final={3},  End={1}]", Description, IsComplete, current, total);
        }

        override
        public Data ToHashtable()
        {
            Data["current"] = current;
            return base.ToHashtable();
        }
    }
}
