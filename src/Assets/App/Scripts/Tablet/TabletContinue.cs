/*
 * Pointer button that plays a click sound when an AudioSource is found on itself or a parent, then
 * shows the dialogue canvas and hides the tablet canvas.
 */
using UnityEngine;

public class TabletContinue : VRButton
{
    [SerializeField]
    GameObject dialogueCanvas;
    
    [SerializeField]
    GameObject tabletCanvas;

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
        dialogueCanvas.SetActive(true);
        tabletCanvas.SetActive(false);
    }
}
