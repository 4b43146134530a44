using UnityEngine;


/// <summary>
/// Button to close game
/// </summary>
public class MainMenuExitGame : VRButton
{
    private AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    /// <summary>
    /// Close application
    /// </summary>
    public override void Select()
    {
        if(audioSource != null)
        {
            audioSource.Play();
        }

        // Quits right after starting the sound, so the click may be cut off. Application.Quit does
        // nothing in the editor.
        Application.Quit();
    }

}
