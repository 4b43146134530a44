/*
 * A VR button that swaps VRControls' flipped-controller setting once per trigger press.
 */
using UnityEngine;

public class IngameVR_Flip : VRButton
{
    bool reset;
    AudioSource audioSource;
    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    private void Update()
    {
        // Re-arms the toggle once the primary trigger drops to 0.5 or below, so holding the
        // trigger doesn't flip repeatedly.
        if (VRControls.instance.TriggerPrimary <= 0.5f)
        {
            reset = false;
        }
    }

    public override void Select()
    {
        if (!reset)
        {
            VRControls.instance.ControllersFlipped = !VRControls.instance.ControllersFlipped;
            reset = true;
        }

        if(audioSource != null)
        {
            audioSource.Play();
        }
    }
}
