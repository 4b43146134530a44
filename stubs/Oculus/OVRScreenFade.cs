// Stand-in for the Oculus Integration SDK's OVRScreenFade (no headset here): moves the fade's alpha
// to 1 (FadeOut) or to 0 (FadeIn) over fadeTime seconds; nothing is drawn.
using System.Collections;
using UnityEngine;

public class OVRScreenFade : MonoBehaviour
{
    public float fadeTime = 2.0f;
    public Color fadeColor = new Color(0.01f, 0.01f, 0.01f, 1.0f);

    public float currentAlpha { get; private set; }

    public void FadeOut()
    {
        StopAllCoroutines();
        StartCoroutine(Fade(currentAlpha, 1));
    }

    public void FadeIn()
    {
        StopAllCoroutines();
        StartCoroutine(Fade(currentAlpha, 0));
    }

    IEnumerator Fade(float from, float to)
    {
        float elapsed = 0;
        while (elapsed < fadeTime)
        {
            yield return null;
            elapsed += Engine.DeltaTime;
            currentAlpha = Mathf.Lerp(from, to, elapsed / fadeTime);
        }
        currentAlpha = to;
    }
}
