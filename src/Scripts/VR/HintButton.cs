/*
 * Toggles its own panel while closing all others. Visibility is read before every hint panel
 * hides, so an open panel stays closed and a closed one reopens.
 */
using UnityEngine;

public class HintButton : VRButton
{
    [SerializeField] GameObject _panel;
    public override void Select()
    {
        bool isVisible = !_panel.activeInHierarchy;      

        HintPanel[] hintPanels = FindObjectsOfType<HintPanel>();
        foreach (HintPanel panel in hintPanels) {
            panel.HidePanel();
        }

        // Set the visibility of the thisHintPanel.
        _panel.SetActive(isVisible);
    }
}
