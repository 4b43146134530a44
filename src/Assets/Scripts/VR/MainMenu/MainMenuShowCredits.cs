using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button to show credits page
/// </summary>
public class MainMenuShowCredits : VRButton
{
    [SerializeField]private Canvas creditsCanvas;
    private AudioSource audioSource;

    /// <summary>
    /// Object for language container 
    /// </summary>
    [SerializeField] private GameObject languageContainer;
    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    /// <summary>
    /// Show credits page
    /// </summary>
    public override void Select()
    {
        if(audioSource != null)
        {
            audioSource.Play();
        }

        // This only enables the credits. It never hides them, unlike the 2D menu's toggle.
        creditsCanvas.enabled = true;
        // Opening credits also closes the language list.
        languageContainer.SetActive(false);
    }
}
