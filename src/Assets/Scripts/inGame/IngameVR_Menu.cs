/*
 * A VR button that plays a sound, fades the screen to black and then loads the main menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IngameVR_Menu : VRButton {
    private bool canPress = true;
    AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }
    public override void Select() {
        if(!canPress)
        {
            return;
        }

        if (audioSource != null)
        {
            audioSource.Play();
        }

        // Blocks repeat presses; nothing here sets the flag back, because the scene load follows.
        canPress = false;
        StartCoroutine(GoToMenu());
    }

    IEnumerator GoToMenu()
    {
        OVRScreenFade fade = FindObjectOfType<OVRScreenFade>();
        fade.fadeColor = Color.black;
        fade.fadeTime = 0.5f;
        fade.FadeOut();
        // Waits 0.6 s, a little longer than the 0.5 s fade, so the load starts on a black screen.
        yield return new WaitForSeconds(0.6f);
        
        SceneManager.LoadScene("Scenes/MainMenu");
    }
}
