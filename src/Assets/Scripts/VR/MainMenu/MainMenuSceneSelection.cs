using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button to change scene
/// </summary>
public class MainMenuSceneSelection : VRButton
{
    private AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    /// <summary>
    /// Change scene
    /// </summary>
    public override void Select()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }

        // The scene must be included in the build under this path, or loading fails.
        SceneManager.LoadScene("Scenes/HaulTruck");
    }
}
