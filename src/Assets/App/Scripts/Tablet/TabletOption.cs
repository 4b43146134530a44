/*
 * VR pointer button for one row's ok or not ok choice. It forwards selection to the row's matching
 * handler only while the row lies inside a vertical band of the tablet's local space, then plays a
 * click sound. When no tablet is set, it uses any TabletVR in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabletOption : VRButton
{
    [SerializeField]
    private GameObject tablet;

    [SerializeField]
    TabletOption.ButtonType buttonType;

    [SerializeField]
    private TabletObject tabletObject;

    enum ButtonType { ok, notOk };

    AudioSource audioSource;
    bool canPress;

    private void Awake() {

        if (tablet == null)
        {
            tablet = FindObjectOfType<TabletVR>().gameObject;
        }
        
        audioSource = GetComponentInParent<AudioSource>();
    }
    
    private void Update() {
        // The row's height in the tablet's local space; the bounds are exclusive, so y = 7 or y =
        // -10 blocks selection, as do rows scrolled outside the band.
        var y = tablet.transform.InverseTransformPoint(tabletObject.transform.position).y;

        if (y >-10 && y < 7) {
            canPress = true;
        } else {
            canPress = false;
        }
    }

    public override void Select()
    {
        if (!canPress) {
            return;
        }

        // The serialized button type picks which row handler runs.
        if (buttonType == ButtonType.ok)
        {
            tabletObject.OkButtonOnClicked();
        }
        else
        {
            tabletObject.NotOkButtonOnClicked();
        }

        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
