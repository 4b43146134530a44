using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// Controls the ingame menu movement and button functions
/// </summary>
public class IngameMenu2D : MonoBehaviour
{
    [SerializeField] private RectTransform containerPos;
    [SerializeField] private bool isVisible;
    [SerializeField] private Text namePanelButtonText;
    public static UnityAction ShowNamePanelsClicked;
    private bool showNamePanel;
    [SerializeField] private GameObject loadingScreen;


    /// <summary>
    /// Sets and gets the menuenabled status
    /// </summary>
    public bool IsVisible
    {
        get
        {
            return isVisible;
        }

        set
        {
            isVisible = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The hidden position is 920 units below the anchor. UpdateMenuPosition eases between it
        // and zero.
        containerPos.anchoredPosition = (Vector3.down * 920);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateMenuPosition();
    }

    /// <summary>
    /// Updates the ingame menu position. Enables/Disables the menu with moving animation
    /// </summary>
    void UpdateMenuPosition()
    {
        if (isVisible)
        {
            // Each frame closes 25% of the remaining gap, so the motion depends on frame rate.
            // From -920 the menu goes to -690, then -517.5.
            containerPos.anchoredPosition = Vector3.Lerp(containerPos.anchoredPosition, Vector3.zero, 0.25f);
        }
        else
        {
            containerPos.anchoredPosition = Vector3.Lerp(containerPos.anchoredPosition, Vector3.down * 920, 0.25f);
        }
    }

    /// <summary>
    /// Returns the player to the menu scene
    /// </summary>
    public void ReturnToMenu()
    {
        // This only switches objects. No scene is loaded here.
        loadingScreen.SetActive(true);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Restarts the haultruck scene for another round
    /// </summary>
    public void RestartScene()
    {
        SceneManager.LoadScene("Scenes/HaulTruck");
    }

    public void ShowNamePanels()
    {
        // The label names the action the next press performs. It is set from the old flag, before
        // the flip below.
        if(showNamePanel)
        {
            namePanelButtonText.text = LocalizationManager.Instance.GetLocalization("_showNamePanels");
        }
        else
        {
            namePanelButtonText.text = LocalizationManager.Instance.GetLocalization("_hideNamePanels");
        }

        showNamePanel = !showNamePanel;
        // Listeners are invoked after the label and flag are updated.
        ShowNamePanelsClicked();
    }
}
