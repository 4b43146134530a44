/// <summary>
/// A 3D dashboard button that steps the Blinkers through off, left and right on each press, and is
/// lit whenever Blinking is above zero.
/// </summary>
public class BlinkerButton : Button3D {
    Blinkers blinkers;

	// Use this for initialization
	void Start () {
        blinkers = FindObjectOfType<Blinkers>();

        ChangeButton();

    }

    public override void Interact()
    {
        blinkers.ToggleBlinkers();
        
        ChangeButton();
        base.Interact();
    }

    void ChangeButton()
    {
        if(blinkers.Blinking > 0)
        {
            ChangeMaterialColor(true);
        }
        else
        {
            ChangeMaterialColor(false);
        }
    }
}
