/*
 * Constraint types that a mission checks against each event's payload before it counts the event.
 * Each reads its threshold from its config table, usually under "value", and Check compares one
 * payload field against it, returning false when the payload is null or lacks that field. Most are
 * stateless. OutDistanceMissionConstraint and LessDistanceWithDurationMissionConstraint remember
 * earlier checks, which is why AbstractMission runs every constraint on every event and clears
 * them through Reset between runs.
 */
using System;
using System.Collections;
using Data = System.Collections.Hashtable;

using UnityEngine;
using MobUI.Manager;

namespace BH02.Mission
{
    
    public class HeightMissionConstraint : IMissionConstraint
    {
        private float height;

        public HeightMissionConstraint(Data data)
        {
            this.height = data.GetElement<float>("value");
        }

        public bool Check(Data data)
        {
            if (data != null && data.ContainsKey("height"))
            {
                float height = data.GetElement<float>("height");
                // Strictly greater, so a height equal to the limit fails.
                return height > this.height;
            }
            return false;
        }

		public void Reset()
		{
            
		}
    }

    public class DistanceMissionConstraint : IMissionConstraint
    {
        private float distance;

        public DistanceMissionConstraint(Data data)
        {
            this.distance = data.GetElement<float>("value");
        }

        public bool Check(Data data)
        {
            if (data != null && data.ContainsKey("distance"))
            {
                float distance = data.GetElement<float>("distance");
                // Inclusive: a distance exactly at the limit passes.
                return distance >= this.distance;
            }
            return false;
        }

		public void Reset()
		{
            
		}
    }

    public class LessDistanceMissionConstraint : IMissionConstraint
    {
        private float distance;

        public LessDistanceMissionConstraint(Data data)
        {
            distance = data.GetElement<float>("value");
        }

        public bool Check(Data data)
        {
            if (data != null && data.ContainsKey("distance"))
            {
                float distance = data.GetElement<float>("distance");
                return distance <= this.distance;
            }
            return false;
        }

        public void Reset()
        {

        }
    }

    /// <summary>
    /// Passes on the single check where the distance first exceeds the limit after having been
    /// within it.
    /// </summary>
    public class OutDistanceMissionConstraint : IMissionConstraint
    {
        private float distance;

        private bool inside;

        public OutDistanceMissionConstraint(Data data)
        {
            distance = data.GetElement<float>("value");
        }

        public bool Check(Data data)
        {
            if (data != null && data.ContainsKey("distance"))
            {
                float distance = data.GetElement<float>("distance");
                // E.g. with limit 10, distances 8, 12 and 13 give false, true and false, because
                // the first outside check consumes the inside flag.
                if (distance <= this.distance)
                {
					inside = true;
                }
				else
				{
					bool wasInside = this.inside;
					this.inside = false;
					return wasInside;
				}
            }
            return false;
        }

        public void Reset()
        {
            // Clearing the flag stops a new run from passing because of the previous run's
            // position.
            inside = false;
        }
    }

    /// <summary>
    /// Config uses the "distance" and "duration" keys instead of "value"; passes once the distance
    /// has stayed within the limit for at least duration seconds of Time.time.
    /// </summary>
    public class LessDistanceWithDurationMissionConstraint : IMissionConstraint
    {
        private float distance;

        private float duration;

        private float startTime;

        private bool inside;

        public LessDistanceWithDurationMissionConstraint(Data data)
        {
            distance = data.GetElement<float>("distance");
            duration = data.GetElement<float>("duration");
        }

        public bool Check(Data data)
        {
            if (data != null && data.ContainsKey("distance"))
            {
                float distance = data.GetElement<float>("distance");
                // Measured against the previous start time before any update, so leaving the zone
                // still reports how long the stay lasted.
                float elapse = Time.time - startTime;
                if (distance <= this.distance)
                {
					// Entering starts the timer and staying keeps the first start. E.g. distance
					// 5, duration 2 and entry at 10 s: a check at 11 s fails, one at 12.5 s
					// passes, and leaving at 13 s passes with 3 s elapsed.
					if (!this.inside) 
					{
						this.startTime = Time.time;
						this.inside = true;
					}
					elapse = Time.time - startTime;
					return elapse >= duration;
                }
				else
				{
					bool wasInside = this.inside;
					this.inside = false;
					if(wasInside)
					{
						return elapse >= duration;
					}
				}
            }
            return false;
        }

        public void Reset()
        {
            inside = false;
            startTime = Time.time;
        }
    }

    public class TimeMissionConstraint : IMissionConstraint
    {
        private float time;

        public TimeMissionConstraint(Data data)
        {
            this.time = data.GetElement<float>("value");
        }

        public bool Check(Data data)
        {
            // Compares the payload's "duration" against the configured "value", strictly greater.
            if (data != null && data.ContainsKey("duration"))
            {
                float time = data.GetElement<float>("duration");
                return time > this.time;
            }
            return false;
        }

		public void Reset()
		{
            
		}
    }

    public class PowerupMissionConstraint : IMissionConstraint
    {
        private string powerup;

        public PowerupMissionConstraint(Data data)
        {
            this.powerup = data.GetElement<string>("value");
        }

        public bool Check(Data data)
        {
            if (data != null && data.ContainsKey("powerup"))
            {
                string powerup = data.GetElement<string>("powerup");
                // Exact, case-sensitive string match.
                return powerup.Equals(this.powerup);
            }
            return false;
        }

		public void Reset()
		{
            
		}
    }

	public class DistanceIntervalMissionConstraint : IMissionConstraint
	{
		private float begin;
		
		private float end;
		
		public DistanceIntervalMissionConstraint(Data data)
		{
            this.begin = data.GetElement<float>("begin");
            this.end = data.GetElement<float>("end");
		}
		
		public bool Check(Data data)
		{
			if (data != null && data.ContainsKey("distance"))
			{
				float distance = data.GetElement<float>("distance");
				// Both ends are inclusive: with begin 100 and end 200, both 100 and 200 pass and
				// 201 fails.
				return distance >= begin && distance <= end;
			}
			return false;
		}
		
		public void Reset()
		{
            
		}
	}

    public class RegionMissionConstraint : IMissionConstraint
    {
        private string region;

        public RegionMissionConstraint(Data data)
        {
            this.region = data.GetElement<string>("value");
        }

        public bool Check(Data data)
        {
            if (data != null && data.ContainsKey("region"))
            {
                string region = data.GetElement<string>("region");
                return this.region.Equals(region);
            }
            return false;
        }

        public void Reset()
        {

        }
    }

    public class HeadMissionConstraint : IMissionConstraint
    {
        private string head;

        public HeadMissionConstraint(Data data)
        {
            this.head = data.GetElement<string>("value");
        }

        public bool Check(Data data)
        {
            // The payload key is the capitalized "Head", unlike the other lower-case keys.
            if (data != null && data.ContainsKey("Head"))
            {
                string head = data.GetElement<string>("Head");
                return this.head.Equals(head);
            }
            return false;
        }

        public void Reset()
        {

        }
    }

}
