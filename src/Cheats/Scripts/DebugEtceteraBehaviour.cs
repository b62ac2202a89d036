/*
 * Initializes BHAAPI on Awake and draws three immediate-mode buttons for trying BHUtil features:
 * an activity indicator, a web view and a native alert.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DebugEtceteraBehaviour : MonoBehaviour
{

    private void Awake()
    {
        BHAAPI.Singleton.Initialize();
    }

    private void OnGUI()
    {
        if (GUI.Button(new Rect(10f, 10f, 50f, 50f), "Show"))
        {
            BHUtil.Singleton.ShowActivityView("Teste", string.Empty);
            // The coroutine hides the activity view again one second later.
            StartCoroutine(Teste());
        }

        if (GUI.Button(new Rect(10f, 100f, 50f, 50f), "Web"))
        {
            BHUtil.Singleton.ShowWebView("teste", "http://www.google.com", false);
        }

        if (GUI.Button(new Rect(10f, 200f, 50f, 50f), "Popup"))
        {
            // Two labelled buttons, each with a callback, are followed by a third callback. Every
            // callback writes to the log, and the first also opens a web view.
            BHUtil.Singleton.ShowAlert("Titulo", "Mensagem",
                "Ok", ()=>
                {
                    Debug.Log("Testando android 1");
                    BHUtil.Singleton.ShowWebView("GameStudio", "http://www.gamestudio.example", true);
                },
                "Cancel", ()=>
                {
                    Debug.Log("Testando android 2");
                }, ()=>
                {
                    Debug.Log("Cancel");
                });
        }

    }

    IEnumerator Teste()
    {
        yield return new WaitForSeconds(1);
        BHUtil.Singleton.HideActivityView();
    }
}
