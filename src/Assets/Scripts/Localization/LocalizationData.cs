/*
 * Serializable wrapper that JsonUtility fills with the list of translation entries.
 */
using System.Collections.Generic;

[System.Serializable]
public class LocalizationData
{
    public List<LocalizationItem> items;
}
