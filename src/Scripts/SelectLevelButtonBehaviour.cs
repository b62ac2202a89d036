/*
 * On click, stores Level as the current level and loads the Game scene.
 */
using UnityEngine;
using MobUI.Manager;

public class SelectLevelButtonBehaviour : MonoBehaviour 
{
    public int Level = 0;

    private void OnClick()
    {
        MobUILoadSaveManager.Singleton.SetCurrentLevel(Level);

        Application.LoadLevel("Game");
    }
}
