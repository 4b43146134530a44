/*
 * Drives the left and right turn-signal objects. ToggleBlinkers cycles blinkingInt 0 → 1 → 2 → 0,
 * where 1 flashes the left lamp and 2 the right; Update runs one Blink coroutine at a time while
 * LightSystem power is on. Power off or blinkingInt 0 clears both lamps. When DeviationInvisible
 * is not ok, Start picks one side that then stays dark, though its sound and timing still run.
 */
using System.Collections;
using UnityEngine;

public class Blinkers : MonoBehaviour
{
    private bool canStartCoroutine = true;
    DeviationInvisible deviationInvisible;
    LightSystem lightSystem;
    [SerializeField] GameObject blinkerL, blinkerR;
    [SerializeField] AudioSource audio;

    bool isOk;
    public int blinkingInt;

    enum deviations { none, left, right }
    deviations deviation;

    public int Blinking
    {
        get
        {
            return blinkingInt;
        }

        set
        {
            blinkingInt = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        deviationInvisible = GetComponent<DeviationInvisible>();
        lightSystem = FindObjectOfType<LightSystem>();
        audio = GetComponent<AudioSource>();

        isOk = deviationInvisible.isOk;
        if (!isOk)
        {
            // Integer Random.Range excludes the max, so 0 or 1 picks left or right with equal
            // odds.
            deviation = Random.Range(0, 2) == 0 ? deviations.left : deviations.right;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!lightSystem.PowerOn)
        {
            StopBlinking();
            return;
        }

        if (blinkingInt > 0)
        {
            if (canStartCoroutine)
            {
                StartCoroutine(Blink());
                return;
            }
        }
        else
        {
            StopBlinking();
        }
    }

    IEnumerator Blink()
    {
        // Set before the first yield so Update won't start another Blink while this one waits.
        canStartCoroutine = false;
        if (audio != null && audio.isPlaying == false)
        {
            audio.Play();
        }

        if (blinkingInt == 1)
        {
            blinkerR.SetActive(false);
            if (deviation != deviations.left)
            {
                blinkerL.SetActive(!blinkerL.activeInHierarchy);
                // Each run toggles the lamp once, so with 0.5 s per run the lamp is on about 0.5 s
                // and off about 0.5 s.
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                yield return new WaitForSeconds(0.25f);
            }
        }
        else if (blinkingInt == 2)
        {
            blinkerL.SetActive(false);
            if (deviation != deviations.right)
            {
                blinkerR.SetActive(!blinkerR.activeInHierarchy);
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                yield return new WaitForSeconds(0.25f);
            }
        }
        canStartCoroutine = true;
    }

    void StopBlinking()
    {
        // Stopping a Blink mid-wait would leave canStartCoroutine false, hence the reset below.
        StopAllCoroutines();
        blinkerL.SetActive(false);
        blinkerR.SetActive(false);
        canStartCoroutine = true;
    }

    public void ToggleBlinkers()
    {
        if (blinkingInt < 2)
        {
            blinkingInt++;
        }
        else
        {
            blinkingInt = 0;
        }
    }
}
