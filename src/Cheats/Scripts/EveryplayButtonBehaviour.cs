/*
 * OnClick returns an iterator whose only step is a ten-second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EveryplayButtonBehaviour : MonoBehaviour
{
    
    public EveryplayButtonBehaviour() { }

    private IEnumerator OnClick()
    {
        yield return new WaitForSeconds(10);
    }
}
