/*
 * Pointer button that plays a click sound when an AudioSource is found on itself or a parent, then
 * asks the assigned dialogue to send its message.
 */
using UnityEngine;

public class TabletDialogueSendMessage : VRButton
{
    AudioSource audioSource;
    [SerializeField]
    TabletDialogue tabletDialogue;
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
        tabletDialogue.SendMessageToSupervisor();
    }
}
