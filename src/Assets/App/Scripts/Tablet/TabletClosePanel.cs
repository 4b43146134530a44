/*
 * Pointer button that plays a click sound from an AudioSource on itself or a parent, when one
 * exists, and then hides its assigned panel.
 */
using UnityEngine;

public class TabletClosePanel : VRButton
{
    [SerializeField]
    GameObject panel;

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
        panel.SetActive(false);
    }
}
