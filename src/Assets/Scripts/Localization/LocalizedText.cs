/*
 * Fills the Text component on the same object with the manager's string for the serialized key,
 * after applying the chosen case transform. SetText runs once at Start and again whenever the
 * manager's update event fires, because OnEnable subscribes and OnDisable unsubscribes. An empty
 * key or an empty result leaves the existing Text contents untouched.
 */
using UnityEngine;
using UnityEngine.UI;
public class LocalizedText : MonoBehaviour
{
    [SerializeField] string key = "";

    public string Key
    {
        get
        {
            return key;
        }

        set
        {
            key = value;
        }
    }

    [SerializeField] TextTransformType transformType;
    public TextTransformType TransformType
    {
        get
        {
            return transformType;
        }

        set
        {
            transformType = value;
        }
    }

    void Start()
    {
        SetText();
    }

    private void OnEnable()
    {
        // Subscribes only if the manager's Awake has already created the event; otherwise this
        // text is set only by Start.
        if (LocalizationManager.OnUpdateLocalizationTexts != null)
        {
            LocalizationManager.OnUpdateLocalizationTexts.AddListener(SetText);
        }
    }

    private void OnDisable()
    {
        if (LocalizationManager.OnUpdateLocalizationTexts != null)
        {
            LocalizationManager.OnUpdateLocalizationTexts.RemoveListener(SetText);
        }
    }

    public string Localization
    {
        get
        {
            // Unknown keys come back from GetLocalization as the key itself, so they are shown
            // rather than blanked.
            string text = key != "" ? LocalizationManager.Instance.GetLocalization(key) : "";
            if (text != "")
            {
                switch (transformType)
                {
                    case TextTransformType.Normal:
                        break;
                    case TextTransformType.Uppercase:
                        text = text.ToUpper();
                        break;
                    case TextTransformType.Lowercase:
                        text = text.ToLower();
                        break;
                    case TextTransformType.Capitalize:
                        // Upper-cases just the first character, e.g. "hello world" becomes "Hello
                        // world", and leaves the rest as it is.
                        text = text.Substring(0, 1).ToUpper() + text.Substring(1);
                        break;
                }
            }
            return text;
        }
    }

    /// <summary>
    /// Set the text in to the UI Text component
    /// </summary>
    public void SetText()
    {
        string text = Localization;
        if (text != "")
        {
            GetComponent<Text>().text = text;
        }
    }
}
