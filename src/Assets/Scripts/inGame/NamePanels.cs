using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the truck's name panels, shown and hidden from the in-game menus
/// </summary>
public class NamePanels : MonoBehaviour
{
    [SerializeField] List<GameObject> panels;

    private void OnEnable()
    {
        IngameMenu2D.ShowNamePanelsClicked += ShowHidePanels;
        InGameVR_NamePanels.ShowNamePanelsVRClicked += ShowHidePanels;
    }

    private void OnDisable()
    {
        IngameMenu2D.ShowNamePanelsClicked -= ShowHidePanels;
        InGameVR_NamePanels.ShowNamePanelsVRClicked -= ShowHidePanels;
    }

    void ShowHidePanels()
    {
        for (int i = 0; i < panels.Count; i++)
        {
            panels[i].SetActive(!panels[i].activeSelf);
        }
    }
}
