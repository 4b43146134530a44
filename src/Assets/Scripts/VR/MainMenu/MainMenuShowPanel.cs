using UnityEngine;

/// <summary>
/// Button to show text panel
/// </summary>
public class MainMenuShowPanel : VRButton
{
    [SerializeField] private GameObject panel;
    private AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    /// <summary>
    /// Show or hide text panel
    /// </summary>
    public override void Select()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }

        // Toggles on activeSelf, which ignores whether a parent is active.
        panel.SetActive(!panel.activeSelf);
    }
}
