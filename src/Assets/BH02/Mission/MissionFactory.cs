/*
 * Builds missions and constraints from parsed JSON tables, choosing the concrete class from the
 * table's "type" string. Missions are built when MissionSystem loads and when
 * AbstractMission.Clone runs. Constraints are built by the AbstractMission constructor, one for
 * each entry in its "constraints" array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Data = System.Collections.Hashtable;

using UnityEngine;
using MobUI.Manager;
using MobUI.JSONParser;

namespace BH02.Mission
{
    public class MissionFactory
    {
        public MissionFactory(){
        }

        static private Dictionary<string, int> cn;

        static public AbstractMission MakeMission(Data data)
        {
            // "progress" accumulates a numeric payload, "count" counts events and "countsingle"
            // takes a reported value; any other type yields null, which callers receive as is.
            string missionType = data.GetElement<string>("type");
            
            AbstractMission m = null;

            switch (missionType)
            {
                case "progress":
                    m = new ProgressMission(data);
                    break;
                case "count":
                    m = new CountElementMission(data);
                    break;
                case "countsingle":
                    m = new CountElementSingleMission(data);
                    break;
            }
            return m;
        }

        static public IMissionConstraint MakeConstraint(Data data)
        {
            // Enum.Parse needs the exact enum name and throws ArgumentException for an unknown
            // one, so a misspelled type fails the whole mission's construction.
            MissionConstraintType constraintType = (MissionConstraintType)Enum.Parse(typeof(MissionConstraintType), data.GetElement<string>("type"));

            IMissionConstraint c = null;
            // A defined enum value with no case here returns null.
            switch (constraintType)
            {
                case MissionConstraintType.Height:
                    c = new HeightMissionConstraint(data);
                    break;
                case MissionConstraintType.Distance:
                    c = new DistanceMissionConstraint(data);
                    break;
                case MissionConstraintType.LessDistance:
                    c = new LessDistanceMissionConstraint(data);
                    break;
                // "Duration" maps to TimeMissionConstraint, which reads the payload's "duration"
                // key.
                case MissionConstraintType.Duration:
                    c = new TimeMissionConstraint(data);
                    break;
                case MissionConstraintType.Powerup:
                    c = new PowerupMissionConstraint(data);
                    break;
                case MissionConstraintType.DistanceInterval:
                    c = new DistanceIntervalMissionConstraint(data);
                    break;
                case MissionConstraintType.Region:
                    c = new RegionMissionConstraint(data);
                    break;
                case MissionConstraintType.Head:
                    c = new HeadMissionConstraint(data);
                    break;
				case MissionConstraintType.OutDistance:
					c = new OutDistanceMissionConstraint(data);
					break;
                case MissionConstraintType.LessDistanceWithDuration:
					c = new LessDistanceWithDurationMissionConstraint(data);
					break;
            }
            return c;
        }

    }
}
