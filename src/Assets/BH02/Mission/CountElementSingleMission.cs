/*
 * Tracks a value that the event reports instead of counting events. Each event's countType entry
 * replaces current, and the mission completes once that value reaches total, so the goal must be
 * reached within a single report. current starts at 0 on construction even when the saved table
 * holds one.
 */
using System.Collections;
using Data = System.Collections.Hashtable;
using MobUI.Manager;

namespace BH02.Mission
{
    public class CountElementSingleMission : AbstractMission
    {
        private int current;

        private int total;

        private string countType;

        public CountElementSingleMission(Data data) : base(data)
        {
            this.current = 0;

            if (data.ContainsKey("countType"))
            {
                this.countType = data.GetElement<string>("countType");
            }
            if (data.ContainsKey("total"))
            {
                this.total = data.GetElement<int>("total");
            }
        }

        public override string Description
        {
            get
            {
                string localDesc = base.Description.Localize();

                // As with the count mission, the counter is formatted in only when total exceeds
                // 1.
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

                if (value)
                {
                    current = total;
                }
            }
        }

        override
        public bool HandleEvent(MissionActionType action, Data data)
        {
            // data must be non-null; an event without the countType key leaves progress untouched.
            if(data.ContainsKey(countType)){
                current = data.GetElement<int>(countType);

                MissionSystem.Singleton.Changed = true;

                // E.g. total 500 and a reported 620 clamps current to 500 and completes; a later,
                // lower report cannot undo this because completed missions get no events.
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
