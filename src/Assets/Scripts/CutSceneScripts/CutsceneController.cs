/*
 * An empty component with no fields or methods of its own.
 */
using UnityEngine;
using MobUI.Manager;

public class CutsceneController : MonoBehaviour {

}
