/*
 * A VR menu button that fires the static ShowNamePanelsVRClicked action, flips its own show/hide
 * flag, relabels itself and plays the parent's sound.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class InGameVR_NamePanels : VRButton
{
    AudioSource audioSource;
    private bool canPress = true;
    public static UnityAction ShowNamePanelsVRClicked;

    [SerializeField] private Text buttonText;
    private bool showPanels;

    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    private void Start()
    {
        ChangeText();
    }

    public override void Select()
    {
        // Invoked without a null check, so a listener must be subscribed before the first press.
        ShowNamePanelsVRClicked();
        showPanels = !showPanels;
        ChangeText();

        if (audioSource != null)
        {
            audioSource.Play();
        }
    }

    void ChangeText()
    {
        // The label names the next action: hide while panels are shown, show otherwise.
        if(showPanels)
        {
            buttonText.text = LocalizationManager.Instance.GetLocalization("_hideNamePanels");
        }
        else
        {
            buttonText.text = LocalizationManager.Instance.GetLocalization("_showNamePanels");
        }
    }
}
