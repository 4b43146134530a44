/*
 * VR button that ends the inspection. On Select it teleports the player to the starting point,
 * plays the parent's audio, clears the equipment check and raises ContinueButtonClicked.
 */
using UnityEngine;
using UnityEngine.Events;


public class FinishInspectVR : VRButton
{
    [SerializeField] private Transform startingPos;
    private Locomotion playerVR;
    private AudioSource audioSource;

    public static UnityAction ContinueButtonClicked;

    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        playerVR = FindObjectOfType<Locomotion>();
    }

    public override void Select()
    {
        
        // Without both the player and the starting point, nothing runs, including the audio and
        // the event.
        if (playerVR == null || startingPos == null)
        {
            return;
        }
        playerVR.StartTeleport(startingPos);
        

        //Play audio
        if (audioSource != null) 
        {
            audioSource.Play();
        }

        
        GameManager.Instance.EquipmentCheck = false;
        ContinueButtonClicked();
    }

}
