using UnityEngine;

/// <summary>
/// Button to change language
/// </summary>
public class MainMenuLanguageButton : VRButton
{
    #region Fields

    /// <summary>
    /// Object for language container 
    /// </summary>
    [SerializeField] private GameObject languageContainer;

    /// <summary>
    /// Supported languages
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// The member names match the language codes sent to LocalizationManager.
        /// </summary>
        fi,
        en
    }
    /// <summary>
    /// Language selection
    /// </summary>
    [SerializeField] private Language language;

    private AudioSource audioSource;
    #endregion
    private void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
    }

    /// <summary>
    /// Get used language string
    /// </summary>
    /// <returns>Returns current language as string</returns>
    private string GetLanguage()
    {
        // "fi" is the result for any value outside the listed members.
        string language = "fi";
        // The mapping is explicit, so renaming members does not change the codes sent.
        switch (this.language)
        {
            case Language.fi:
                language = "fi";
                break;
            case Language.en:
                language = "en";
                break;
        }
        return language;
    }

    /// <summary>
    /// Change language of the language chanel
    /// </summary>
    public override void Select()
    {
        string language=GetLanguage();
        LocalizationManager.Instance.ChangeLanguge(language);
        // The list closes after a choice, matching the 2D menu.
        languageContainer.SetActive(false);
        
        if(audioSource != null)
        {
            audioSource.Play();
        }
    }
}
