/*
 * Replaces a UILabel's text with its localized form once in Awake, logs a warning if that throws,
 * then removes this component.
 */
using System;
using UnityEngine;

public class LocalizeStaticLabelBehaviour : MonoBehaviour
{
    void Awake()
    {
        UILabel label = GetComponent<UILabel>();
        try
        {
            label.text = label.text.Localize();
        } catch(Exception)
        {
            Debug.LogWarning("Can't localize text " + label.text);
        }
        Destroy(this);
    }

}
