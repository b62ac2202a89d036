/*
 * Each click raises the saved RPG level through the save manager.
 */
using MobUI.Manager;
using UnityEngine;

public class LevelUpButtonBehaviour : MonoBehaviour
{
    public LevelUpButtonBehaviour() { }

    private void OnClick()
    {
        MobUILoadSaveManager.Singleton.AddRPGLevel();
    }
}
