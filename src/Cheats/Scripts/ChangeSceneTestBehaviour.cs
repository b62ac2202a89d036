/*
 * On click, starts an asynchronous load of the scene at build index SceneCode.
 */
using UnityEngine;

public class ChangeSceneTestBehaviour : MonoBehaviour
{

    public int SceneCode;

    public ChangeSceneTestBehaviour() { }

    private void OnClick()
    {
        Application.LoadLevelAsync(SceneCode);
    }
}
