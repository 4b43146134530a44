/// <summary>
/// A 3D button that toggles LightSystem power and colours itself on or off to match, starting from
/// the current power state.
/// </summary>
public class PowerButton : Button3D {
    LightSystem lightSystem;

	// Use this for initialization
	void Start () {
        lightSystem = FindObjectOfType<LightSystem>();
        ChangeMaterialColor(lightSystem.PowerOn);
    }

    public override void Interact()
    {
        lightSystem.PowerOn = !lightSystem.PowerOn;
        ChangeMaterialColor(lightSystem.PowerOn);
        base.Interact();
    }
}
