/*
 * Pointer button that plays a click sound if one is found, then loads the main menu scene by its
 * path with a synchronous LoadScene call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TabletDialogueDone : VRButton
{
    AudioSource audioSource;
    void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    public override void Select()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
        SceneManager.LoadScene("Scenes/MainMenu");
    }
}
