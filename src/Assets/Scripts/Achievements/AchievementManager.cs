/*
 * Builds every achievement from the "Constants/Achievement" JSON resource and routes progress
 * events to them. The top-level JSON keys name a type ("CompleteLevel", "CompleteWorld",
 * "ThreeStar", "Item"), and each key maps to an array of objects with id, targetProgress, xp,
 * coins and an optional target field. ParseAchievements turns each object into the matching
 * Achievement subclass, whose constructor loads its saved progress, and stores it by id.
 * IncreaseProgress then walks every stored achievement and forwards the increment to those whose
 * type and target match the supplied args.
 */
using UnityEngine;
using System.Collections;
using MobUI.JSONParser;
using MobUI.Manager;
using System;



public class AchievementManager
{
    /// <summary>
    /// Raw parsed JSON, keyed by type name. Each value is an ArrayList of Hashtables.
    /// </summary>
    private Hashtable achievements;
    /// <summary>
    /// Achievement id mapped to its Achievement instance. It is filled only by ParseAchievements.
    /// </summary>
    private Hashtable achievementList;
    private static AchievementManager singleton;

    public AchievementManager()
    {
        this.achievementList = new Hashtable();
        UnityEngine.Object constantsFile = Resources.Load("Constants/Achievement");
        this.achievements = MiniJsonExtensions.hashtableFromJson((constantsFile as TextAsset).text);
        ParseAchievements();
    }

    /// <summary>
    /// Created on first access, which loads the JSON and every achievement's saved state.
    /// </summary>
    public static AchievementManager Singleton
    {
        get
        {
            if (singleton == null)
            {
                singleton = new AchievementManager();
            }
            return singleton;
        }
    }

    /// <summary>
    /// For COMPLETEWORLD, COMPLETELEVEL and ITEM, args must be non-null and hold "targetWorld",
    /// "targetLevel" or "targetItem". THREESTAR ignores args. Example:
    /// IncreaseProgress(COMPLETELEVEL, 1, {targetLevel: 5}) advances only the CompleteLevel
    /// achievements whose TargetLevel is 5.
    /// </summary>
    public void IncreaseProgress(Achievement.Type achievementType, int value = 1, Hashtable args = null)
    {
        foreach (DictionaryEntry pair in achievementList)
        {
            Achievement achievement = pair.Value as Achievement;

            if (achievement.AchievementType == achievementType)
            {
                if (achievementType == Achievement.Type.COMPLETEWORLD)
                {
                    // The cast holds because ParseAchievements only pairs COMPLETEWORLD with
                    // CompleteWorldAchievement. The same pairing backs the other two casts.
                    if (((CompleteWorldAchievement)achievement).TargetWorld == args.GetElement<int>("targetWorld"))
                    {
                        achievement.IncreaseProgress(value);
                    }
                }
                else if (achievementType == Achievement.Type.COMPLETELEVEL)
                {
                    if (((CompleteLevelAchievement)achievement).TargetLevel == args.GetElement<int>("targetLevel"))
                    {
                        achievement.IncreaseProgress(value);
                    }
                }
                else if (achievementType == Achievement.Type.ITEM)
                {
                    // Item targets are compared with string ==, which tests value equality and is
                    // case-sensitive.
                    if (((ItemAchievement)achievement).TargetItem == args.GetElement<string>("targetItem"))
                    {
                        achievement.IncreaseProgress(value);
                    }
                }
                else
                {
                    // THREESTAR has no target filter, so every THREESTAR achievement advances.
                    achievement.IncreaseProgress(value);
                }
            }
        }
    }

    /// <summary>
    /// A type key outside the four handled names leaves tempAchievement null, so its entries are
    /// skipped.
    /// </summary>
    private void ParseAchievements()
    {
        foreach (string type in achievements.Keys)
        {
            ArrayList tempArray = achievements.GetElement<ArrayList>(type);
            foreach (Hashtable tempObj in tempArray)
            {
                Achievement tempAchievement = null;
                switch (type)
                {
                    case "CompleteLevel":
                        // Argument order follows the subclass constructor, with targetProgress
                        // before targetLevel.
                        tempAchievement = new CompleteLevelAchievement(tempObj.GetElement<string>("id"),
                                            Achievement.Type.COMPLETELEVEL,
                                            tempObj.GetElement<int>("targetProgress"),
                                            tempObj.GetElement<int>("targetLevel"),
                                            tempObj.GetElement<int>("xp"),
                                            tempObj.GetElement<int>("coins"));
                        break;
                    case "CompleteWorld":
                        tempAchievement = new CompleteWorldAchievement(tempObj.GetElement<string>("id"),
                                            Achievement.Type.COMPLETEWORLD,
                                            tempObj.GetElement<int>("targetProgress"),
                                            tempObj.GetElement<int>("targetWorld"),
                                            tempObj.GetElement<int>("xp"),
                                            tempObj.GetElement<int>("coins"));
                        break;
                    case "ThreeStar":
                        tempAchievement = new ThreeStarAchievement(tempObj.GetElement<string>("id"),
                                            Achievement.Type.THREESTAR,
                                            tempObj.GetElement<int>("targetProgress"),
                                            tempObj.GetElement<int>("xp"),
                                            tempObj.GetElement<int>("coins"));
                        break;
                    case "Item":
                        tempAchievement = new ItemAchievement(tempObj.GetElement<string>("id"),
                                            Achievement.Type.ITEM,
                                            tempObj.GetElement<int>("targetProgress"),
                                            tempObj.GetElement<string>("targetItem"),
                                            tempObj.GetElement<int>("xp"),
                                            tempObj.GetElement<int>("coins"));
                        break;
                }
                if (tempAchievement != null)
                {
                    // Hashtable.Add throws ArgumentException when an id appears twice in the JSON.
                    achievementList.Add(tempAchievement.Id, tempAchievement);
                }
            }
        }
    }
}
