/*
 * UI handlers that toggle the blinkers and flip the light system's power, each ignoring the call
 * when its target is unassigned.
 */
using UnityEngine;

public class VehicleButtons : MonoBehaviour
{
    [SerializeField] Blinkers blinkers;
    [SerializeField] LightSystem lightSystem;

    public void BlinkerButtonClicked() {
        if(blinkers != null) {
            blinkers.ToggleBlinkers();
        }
    }

    public void PowerButtonClicked() {
        if(lightSystem != null) {
            lightSystem.PowerOn = !lightSystem.PowerOn;
        }
    }
}
