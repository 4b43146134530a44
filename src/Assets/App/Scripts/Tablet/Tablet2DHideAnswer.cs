/*
 * Hides its own object and then plays the click sound from the first AudioSource on itself or a
 * parent, if one exists.
 */
using UnityEngine;
using UnityEngine.UI;


public class Tablet2DHideAnswer : MonoBehaviour
{
    AudioSource audioSource;
    
    void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    public void HideObject()
    {
        gameObject.SetActive(false);
        
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
