/*
 * A progress-counting achievement. IncreaseProgress adds to the count, and when the count reaches
 * targetProgress while the achievement is not yet completed and its Playscape badge is still
 * locked, it shows the popup, unlocks the badge and sends an analytics event. The constructor
 * restores the state from MobUILoadSaveManager under "<id>.currentProgress" and "<id>.completed",
 * and every progress call writes the state back.
 */
using UnityEngine;
using System;
using MobUI.Manager;
using GALBENO;

public class Achievement
{
    public enum Type
    {
        COMPLETELEVEL, COMPLETEWORLD, THREESTAR, ITEM
    };

    private string id;
    private Type type;
    private int currentProgress;
    private int targetProgress;
    private int xp;
    private int coins;
    private bool completed;

    public Achievement(string id, Type type, int targetProgress, int xp, int coins)
    {
        this.id = id;
        this.type = type;
        this.targetProgress = targetProgress;
        this.xp = xp;
        this.coins = coins;
        this.currentProgress = 0;
        this.completed = false;
        LoadAchievement();
    }

    public string Id
    {
        get { return id; }
    }

    public Type AchievementType
    {
        get { return type; }
    }

    public virtual void IncreaseProgress(int value)
    {
        this.currentProgress += value;
        // Short-circuit order matters: once completed is true, from a load or an earlier call,
        // isComplete is never evaluated. Example: target 3 and saved progress 2, then
        // IncreaseProgress(1) gives 3 >= 3, so completed becomes true, the popup shows and both
        // keys are saved. Progress keeps growing past the target.
        if (!completed && isComplete() && !Playscape.isBadgeUnlocked (id)) 
        {
            MobUIPopupManager.Singleton.ShowAchievement(id);
            Playscape.unlockBadge(id);
            PlayscapePlugin.Singleton.Analytics( string.Format( "Achievement{0}/Unlocked", getPlayscapeAchievementID(id)));
        }
        SaveAchievement();
    }
    /// <summary>
    /// Maps known ids to a numeric analytics index. Any unknown id also yields 0, the same as
    /// "outofthefryingpan".
    /// </summary>
    private int getPlayscapeAchievementID(string id)
    {
        switch(id)
        {
            case "outofthefryingpan": return 0;
            case "breakout" : return 1;
            case "candyland" : return 2;
            case "genius" : return 3;
            case "veteran" : return 4;
            case "master" : return 5;
            case "escapefromalcatraz" : return 6;
            case "rewind" : return 7;
            case "boom" : return 8;
            case "itisnotaplane" : return 9;
            default: return 0;
        }
    }
    /// <summary>
    /// Latches completed to true as a side effect when progress &gt;= target. It never resets
    /// completed to false.
    /// </summary>
    public virtual bool isComplete()
    {
        bool isDone = false;

        if (currentProgress >= targetProgress)
        {
            isDone = true;
            this.completed = isDone;
        }

        return isDone;
    }

    /// <summary>
    /// A key that is absent leaves the constructor's defaults of 0 and false in place.
    /// </summary>
    void LoadAchievement()
    {
        if (MobUILoadSaveManager.Singleton.Contains(this.id + ".currentProgress"))
        {
            this.currentProgress = MobUILoadSaveManager.Singleton.GetElement<int>(this.id + ".currentProgress");
        }

        if (MobUILoadSaveManager.Singleton.Contains(this.id + ".completed"))
        {
            this.completed = MobUILoadSaveManager.Singleton.GetElement<bool>(this.id + ".completed");
        }
    }

    void SaveAchievement()
    {
        MobUILoadSaveManager.Singleton.SetElement<int>(this.id + ".currentProgress", currentProgress);
        MobUILoadSaveManager.Singleton.SetElement<bool>(this.id + ".completed", completed);
    }
}
