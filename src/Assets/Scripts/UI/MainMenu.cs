using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 2D main menu. It wires its buttons in code, and each action plays the shared click sound where
/// one exists.
/// </summary>
public class MainMenu : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Button to start HaulTruck scene
    /// </summary>
    [SerializeField] private Button haulTruckButton;

    /// <summary>
    /// Button to open list of supportive languages
    /// </summary>
    [SerializeField] private Button languageButton;

    /// <summary>
    /// Container(lis view)for supportive languages
    /// </summary>
    [SerializeField] private GameObject languageContainer;

    /// <summary>
    /// Button to change language to finnish
    /// </summary>
    [SerializeField] private Button finnishButton;

    /// <summary>
    /// Button to change language to English
    /// </summary>
    [SerializeField] private Button englishButton;

    /// <summary>
    /// BUtton to close game
    /// </summary>
    [SerializeField] private Button exitButton;

    /// <summary>
    /// Button to show credits page
    /// </summary>
    [SerializeField] private Button creditsButton;

    /// <summary>
    /// Container for credits page
    /// </summary>
    [SerializeField] private Canvas creditsContainer;

    /// <summary>
    /// Object for audiosource
    /// </summary>
    AudioSource audioSource;

    /// <summary>
    /// GameObject for loading screen
    /// </summary>
    [SerializeField] GameObject loadingScreen;
    #endregion

    /// <summary>
    /// Add button methods
    /// </summary>
    private void Awake()
    {
        // Listeners are added in Awake, which runs once per object, so re-enabling the menu does
        // not add duplicates.
        haulTruckButton.onClick.AddListener(ChangeScene);
        languageButton.onClick.AddListener(ShowLanguageContainer);
        finnishButton.onClick.AddListener(ChangeLanguageToFinnish);
        englishButton.onClick.AddListener(ChangeLanguageToEnglish);
        exitButton.onClick.AddListener(ExitGame);
        creditsButton.onClick.AddListener(ShowCreditsContainer);
        // Taken from this object or a parent. It may be null, which PlayAudio checks for.
        audioSource = GetComponentInParent<AudioSource>();
    }

    /// <summary>
    /// Play audio clip for button
    /// </summary>
    private void PlayAudio()
    {
        if(audioSource != null)
        {
            audioSource.Play();
        }
    }

    /// <summary>
    /// Show or hide credits container
    /// </summary>
    private void ShowCreditsContainer()
    {
        // Toggling the Canvas hides rendering without deactivating its GameObject.
        creditsContainer.enabled = !creditsContainer.enabled;
        PlayAudio();
    }

    /// <summary>
    /// Start HaulTruck scene
    /// </summary>
    public void ChangeScene()
    {
        PlayAudio();

        // This method's only effect besides the sound is activating the loading screen. It makes
        // no scene load call itself.
        loadingScreen.SetActive(true);

    }

    /// <summary>
    /// Show or hide language container
    /// </summary>
    public void ShowLanguageContainer()
    {
        // Toggles on activeSelf, which ignores whether a parent is active.
        languageContainer.SetActive(!languageContainer.activeSelf);
        PlayAudio();
    }

    /// <summary>
    /// Change language to finnish and hide language container
    /// </summary>
    public void ChangeLanguageToFinnish()
    {
        // "fi" and "en" are the same codes the VR language buttons send.
        LocalizationManager.Instance.ChangeLanguge("fi");
        languageContainer.SetActive(false);
        PlayAudio();
    }

    /// <summary>
    /// Change language to english and hide language container
    /// </summary>
    public void ChangeLanguageToEnglish()
    {
        LocalizationManager.Instance.ChangeLanguge("en");
        languageContainer.SetActive(false);
        PlayAudio();
    }

    /// <summary>
    /// Exit application
    /// </summary>
    public void ExitGame()
    {
        // Application.Quit does nothing in the editor. No click sound is played here.
        Application.Quit();
    }
}
