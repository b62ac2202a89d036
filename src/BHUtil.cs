/*
 * Helpers for dialogs, the loading indicator and sharing. Web views open the URL with
 * Application.OpenURL, so the title and control arguments are not used. The sharing methods build
 * Facebook and Twitter share URLs from escaped constants.
 */
using System;
using UnityEngine;
using MobUI;
using MobUI.IAP;
using MobUI.Manager;
using MobUI.Manager.Data;
using GALBENO;

public class BHUtil
{
    static BHUtil singleton;

    public static BHUtil Singleton
    {
        get
        {
            if(singleton == null)
            {
                singleton = new BHUtil();
            }
            return singleton;
        }
    }

    public void ShowAlert(string title, string message, string button1Text, Action button1Click, string button2Text = null, Action button2Click = null, Action cancel = null)
    {
        // Set by either button, so the close callback calls cancel only when the popup was
        // dismissed without a button press.
        bool clicked = false;
        MobUIPopupManager.Singleton.ShowAlertPopup(title, message,
            button1Text, (GameObject go) => { clicked = true; if (button1Click != null) button1Click(); },
            button2Text, (GameObject go) => { clicked = true; if (button2Click != null) button2Click(); },
            () => { if (!clicked && cancel != null) cancel(); });
    }

    public void ShowWebView(string title, string url, bool control = true)
    {
        Application.OpenURL(url);
    }

    /// <summary>
    /// Only toggles the popup manager's loading flag; title and message are not shown.
    /// </summary>
    public void ShowActivityView(string title, string message = "")
    {
        MobUIPopupManager.Singleton.Loading = true;
    }

    public void HideActivityView()
    {
        MobUIPopupManager.Singleton.Loading = false;
    }

    public void PostOnFacebook(string text)
    {
        // Every value is URL-escaped, so spaces or ampersands in the text cannot break the query
        // string.
        string parameters = string.Format("app_id={0}&link={1}&picture={2}&name={3}&description={4}&redirect_uri={5}",
                                WWW.EscapeURL(MobUIConstantsManager.Singleton.GetElement<string>("plugins", "Facebook.ID")),
                                WWW.EscapeURL(MobUIConstantsManager.Singleton.GetElement<string>("plugins", "Facebook.Feed.Link")),
                                WWW.EscapeURL(MobUIConstantsManager.Singleton.GetElement<string>("plugins", "Facebook.Feed.Picture")),
                                WWW.EscapeURL("facebook.feed.gamename".Localize()),
                                WWW.EscapeURL(text),
                                WWW.EscapeURL(MobUIConstantsManager.Singleton.GetElement<string>("plugins", "Facebook.Feed.redirect_uri")));
        string baseURL = "http://www.facebook.com/dialog/feed?";
        Debug.Log("Teste Mobage " + baseURL + parameters);
        ShowWebView("Facebook", baseURL + parameters, true);
    }

    public void PostOnTweet(string text)
    {
        string url = string.Format("https://twitter.com/intent/tweet?text={0}&source={1}",
                         WWW.EscapeURL(text),
                         WWW.EscapeURL(MobUIConstantsManager.Singleton.GetElement<string>("plugins", "Twitter.Feed.redirect_uri")));
        ShowWebView("Twitter", url, true);
    }

    public void LikeFacebook()
    {
        // The like flag is saved before the page opens, whether or not the user actually likes the
        // page.
        MobUILoadSaveManager.Singleton.SetElement<bool>("like.likePage", true);
        ShowWebView("Facebook", MobUIConstantsManager.Singleton.GetElement<string>("plugins", "Facebook.LIKE_URL"), true);
    }
}
