/*
 * Delegate type for click handlers, each taking a GameObject argument.
 */
using UnityEngine;

public delegate void ClickDelegate(GameObject gameObject);
