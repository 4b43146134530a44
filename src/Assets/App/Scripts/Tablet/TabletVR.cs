/*
 * VR tablet that is held only while the secondary grip is above 0.5. While held, it follows the
 * secondary hand tilted 45° about local x, hides that hand's model and scrolls its content with
 * the secondary stick. When released, it is parked 100 units below the origin and both hands are
 * shown. It needs VRControls.instance to exist.
 */
using UnityEngine;

public class TabletVR : Tablet
{
    [SerializeField]
    RectTransform contentTransform;
    /// <summary>
    /// Serialized, but Update overwrites it every frame from the grip value.
    /// </summary>
    [SerializeField]
    private bool isActive;
    
    public bool IsActive { get {return isActive;} }

    void Awake()
    {
        AudioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        isActive = VRControls.instance.GripSecondary > .5f;

        if (!isActive)
        {
            transform.position = Vector3.down * 100;
            VRControls.instance.primaryController.SetActive(true);
            VRControls.instance.secondaryController.SetActive(true);
            return;
        }
        else
        {
            VRControls.instance.primaryController.SetActive(true);
            VRControls.instance.secondaryController.SetActive(false);
            UpdateLocation();
            Scroll();
        }
    }

    void UpdateLocation()
    {
        var pos = VRControls.instance.PosSecondary;
        var rot = VRControls.instance.RotSecondary;
        var tiltRot = Quaternion.Euler(45,0,0);

        transform.position = pos;
        transform.rotation = rot * tiltRot;
    }

    void Scroll()
    {
        // Frame-rate dependent: a full stick push of y = 1 moves the content 25 local units down
        // per frame, and pulling back moves it up.
        contentTransform.localPosition -= Vector3.up * VRControls.instance.StickSecondary.y * 25;
    }

    public override void DoneButtonClicked()
    {
        // Answers are checked first so the base step refreshes the rows with current results.
        GameManager.Instance.CheckAnswers(this);
        base.DoneButtonClicked();
    }
}
