/*
 * A dashboard button that toggles its own on state, starting off, and keeps obj active only while
 * it is on and LightSystem power is on.
 */
using UnityEngine;
/// <summary>
/// Dashboard button class
/// </summary>
public class ToggleButton : Button3D {
    [SerializeField] GameObject obj;
    LightSystem lightSystem;
    bool isOn;

    private void Start()
    {
        lightSystem = FindObjectOfType<LightSystem>();
        ChangeMaterialColor(isOn);
    }

    protected override void Update()
    {
        base.Update();
        bool isLit = lightSystem.PowerOn && isOn ? true : false;
        obj.SetActive(isLit);
    }

    public override void Interact()
    {
        isOn = !isOn;
        ChangeMaterialColor(isOn);
        base.Interact();
    }
}
