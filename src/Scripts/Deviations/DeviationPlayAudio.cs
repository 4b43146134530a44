/*
 * Applies its fault by playing the assigned audio source, and does nothing when none is assigned.
 */
using UnityEngine;

public class DeviationPlayAudio : Deviation
{
    [SerializeField] private AudioSource audioSource;

    public override void DoAction()
    {
        Debug.Log("DeviationPlayAudio - DoAction");
        if(audioSource != null) 
        {
            audioSource.Play();
        }
    }
}
