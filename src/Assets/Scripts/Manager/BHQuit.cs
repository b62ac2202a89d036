/*
 * Shows one localized error popup at a time and first notifies registered GameObjects through
 * OnQuitEvent. Count is raised when a popup opens and lowered by its close callback. Any call made
 * while Count is above zero is ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MobUI.Manager;

public class BHQuit
{
    static BHQuit singleton;

    /// <summary>
    /// Number of open popups from QuitErrorWithTryAgain; a nonzero value blocks new ones.
    /// </summary>
    int count;
    List < GameObject > listeners;

    public BHQuit()
    {
        listeners = new List<GameObject>();
        count = 0;
    }

    public static BHQuit Singleton
    {
        get
        {
            if(singleton == null)
            {
                singleton = new BHQuit();
            }
            return singleton;
        }
        set
        {
            singleton = value;
        }
    }

    public int Count
    {
        get
        {
            return count;
        }
        set
        {
            count = value;
        }
    }

    public List < GameObject > Listeners
    {
        get
        {
            return listeners;
        }
        set
        {
            listeners = value;
        }
    }

    public void AddListener(GameObject gameObject)
    {
        listeners.Add(gameObject);
    }

    public void RemoveListener(GameObject gameObject)
    {
        listeners.Remove(gameObject);
    }

    /// <summary>
    /// Texts come from the keys dialog.&lt;id&gt;.title, dialog.&lt;id&gt;.message and
    /// dialog.&lt;id&gt;.ok; when code is given, it fills {0} in the message.
    /// </summary>
    public void QuitErrorWithTryAgain(string id, Action OK = null, Action resume = null, Action onClose = null, string code = null)
    {
        if(Singleton.Count == 0)
        {
            string title = string.Format("dialog.{0}.title", id).Localize();
            string message = string.Format("dialog.{0}.message", id).Localize();
            string buttonText = string.Format("dialog.{0}.ok", id).Localize();
            if(code != null)
            {
                message = string.Format(message, code);
            }
            // Destroyed listeners compare equal to null in Unity and are skipped; receivers
            // without an OnQuitEvent method are allowed.
            foreach(GameObject l in listeners)
            {
                if(l != null)
                {
                    l.SendMessage("OnQuitEvent", SendMessageOptions.DontRequireReceiver);
                }
            }
            // Raised before the popup is shown; only the close callback lowers it, so the guard
            // holds until the popup closes.
            Singleton.Count++;
            UIAlertPopup popup = MobUIPopupManager.Singleton.ShowAlertPopup(title, message, buttonText, (GameObject go)=>
            {
                if(OK != null)
                OK();
            }
            ,
                null, null, ()=>
                {
                    Singleton.Count--;
                    if(onClose != null)
                    onClose();
                }
            );

            if(resume != null)
            {
                // The resume handler destroys the parent of the object it receives before calling
                // resume.
                popup.OnResume = (GameObject go)=>
                {
                    GameObject.Destroy(go.transform.parent.gameObject);
                    resume();
                };
            }
        }
    }

}
