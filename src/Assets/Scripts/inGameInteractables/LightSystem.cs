using UnityEngine;

/// <summary>
/// Shared power state that headlights, blinkers, toggle buttons and the temperature gauge read
/// every frame.
/// </summary>
public class LightSystem : MonoBehaviour {
    [SerializeField] Blinkers blinkers;
    [SerializeField] GameObject headLights;
    [SerializeField] bool powerOn;

    public bool PowerOn
    {
        get
        {
            return powerOn;
        }

        set
        {
            powerOn = value;
        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
