/*
 * Community entry points: ShowMoreGames opens the Playscape catalog, and GetLeaderboardInfo
 * answers at once with blank score elements.
 */
using System;
using System.Collections.Generic;
using GALBENO;
using MobUI.Manager;
using MobUI.Manager.Data;
using MobUI;

public class BHCommunity
{
    static BHCommunity singleton;
    public BHCommunity()
    {

    }

    public static BHCommunity Singleton
    {
        get
        {
            if(singleton == null)
            {
                singleton = new BHCommunity();
            }
            return singleton;
        }
    }

    public void ShowMoreGames()
    {
        PlayscapePlugin.Singleton.ShowCatalog();
    }

    /// <summary>
    /// success runs synchronously with one blank element for the player and a list of five blank
    /// elements; currentScore and leaderboardType are not read, and fail is not called.
    /// </summary>
    public void GetLeaderboardInfo(int currentScore, LeaderboardType leaderboardType, Action<MobUIScoreElement, List<MobUIScoreElement>> success, Action<string> fail)
    {
        success(new MobUIScoreElement(), new List<MobUIScoreElement>(){ new MobUIScoreElement(), new MobUIScoreElement(), new MobUIScoreElement(), new MobUIScoreElement(), new MobUIScoreElement()});
    }

    public void GetUserInfo(string uid, Action<MobUIUser> success, Action fail)
    {

    }

    public void InviteFriends()
    {

    }

    public void PostOnFacebook()
    {
    }
}
