/*
 * Buzzer that restarts its audio whenever it stops while isOk holds. DoAction clears isOk, which
 * silences it once the current play ends.
 */
using UnityEngine;

public class ReversingBuzzer : Deviation
{
    private bool isOk = true;
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!audioSource.isPlaying && isOk)
        {
            audioSource.Play();
        }
    }

    public override void DoAction()
    {
        isOk = false;
    }
}
