using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Events;
using System;

/// <summary>
/// Singleton that holds the string table for one language at a time and survives scene loads.
/// </summary>
public class LocalizationManager : MonoBehaviour
{
    /// <summary>
    /// Resources.Load reads "Localization/" + this name, so the file must be a TextAsset under a
    /// Resources/Localization folder.
    /// </summary>
    static string fileName = "translations"; //set localization filename here
    /// <summary>
    /// Changed only by a successful load. A missing file leaves the previous value.
    /// </summary>
    string currentLanguage = "fi";
    string[] languages = new string[] { "fi", "en", "sv" };

    //variable for storing read language file
    Dictionary<string, string> localizedText;
    //instance for singleton
    static LocalizationManager instance;

    //event fired localization update
    public static UnityEvent OnUpdateLocalizationTexts;

    /// <summary>
    /// Set after every load attempt, including one where the file is missing.
    /// </summary>
    bool isReady;

    public Dictionary<string, string> LocalizedTextDictionary
    {
        get
        {
            return localizedText;
        }
    }

    //public getters
    public static string FileName { get { return fileName; } }
    public string CurrentLanguage { get { return currentLanguage; } }
    public string[] Languages { get { return languages; } }

    //get the instance for singleton
    public static LocalizationManager Instance
    {
        get
        {
            // Searches the scene when Awake has not registered an instance yet.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(LocalizationManager)) as LocalizationManager;

                //need to create the instance manually
                if (!instance)
                {
                    // AddComponent runs Awake at once, which registers this object and creates the
                    // update event.
                    instance = new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
                    DontDestroyOnLoad(instance.gameObject);
                    Debug.LogError("There needs to be one active LocalizationManager in the scene");
                }
            }

            // The first access loads Finnish, except in scenes whose name starts with
            // "start_scene". There the table stays null until a language is loaded, and lookups
            // return their keys.
            if (instance.LocalizedTextDictionary == null)
            {
                if (!UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.StartsWith("start_scene"))
                {
                    instance.LoadLocalizedText("fi");
                }
            }


            return instance;
        }
    }

    public bool IsReady
    {
        get
        {
            return isReady;
        }

        set
        {
            isReady = value;
        }
    }

    /// <summary>
    /// The first instance wins, and later copies destroy their own GameObject.
    /// </summary>
    private void Awake()
    {
        //singleton check
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // The event is static, so it is created once and its listeners persist across scenes.
        if (OnUpdateLocalizationTexts == null)
        {
            //initialize event if not already
            OnUpdateLocalizationTexts = new UnityEvent();
        }

        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Loads a localized text file
    /// </summary>
    /// <param name="language">two letters presenting a 2 letter language code, 'fi' as default</param>
    public void LoadLocalizedText(string language = "fi")
    {
        //create a new dictionary
        localizedText = new Dictionary<string, string>();

        //load the file
        TextAsset textAsset = Resources.Load("Localization/" + fileName) as TextAsset;
        // The table is replaced before this check. A missing file therefore leaves it empty, and
        // every lookup returns its key.
        if (textAsset != null)
        {
            //file found
            LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(textAsset.ToString());

            //iterate through the file and serve the content to the localizedText dictionary
            for (int i = 0; i < loadedData.items.Count; i++)
            {
                string text = "";
                LocalizationItem item = loadedData.items[i];
                // The first occurrence of a key wins. Later duplicates only log a warning.
                if (!localizedText.ContainsKey(item.key))
                {
                    // Fallback chains are fi→en, en→fi and sv→en→fi. Any other code uses the fi
                    // chain. If every field is blank, the stored text is blank.
                    switch (language)
                    {
                        case "fi":
                            text = item.fi;
                            if (string.IsNullOrEmpty(text))
                            {
                                text = item.en;
                            }
                            break;
                        case "en":
                            text = item.en;
                            if (string.IsNullOrEmpty(text))
                            {
                                text = item.fi;
                            }
                            break;
                        case "sv":
                            text = item.sv;
                            if (string.IsNullOrEmpty(text))
                            {
                                text = item.en;
                            }
                            if (string.IsNullOrEmpty(text))
                            {
                                text = item.fi;
                            }
                            break;
                        default:
                            text = item.fi;
                            if (string.IsNullOrEmpty(text))
                            {
                                text = item.en;
                            }
                            break;
                    }
                    localizedText.Add(item.key, text);
                }
                else
                {
                    Debug.LogWarning("Localization file contains key multiple times: " + item.key);
                }
            }
            // An unknown code is still recorded here, even though Finnish text was loaded.
            currentLanguage = language;

        }
        else
        {
            Debug.LogError("File not present");
        }

        isReady = true;
    }

    /// <summary>
    /// Returns the requested localization text
    /// </summary>
    /// <param name="key">the key for the localized text variable</param>
    /// <returns></returns>
    public string GetLocalization(string key)
    {
        // With no table, or a key that is not in it, the key itself is returned, so missing
        // translations show as their key.
        string result = key;
        if (localizedText != null)
        {
            if (localizedText.ContainsKey(key))
            {
                result = localizedText[key];
            }
        }

        return result;
    }

    /// <summary>
    /// Return a string with the provided argument put succesively into the locale text, used for strings with args
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public string GetLocalization(string key, params object[] args) //args = more than 1 number of arguments
    {
        string text = GetLocalization(key);

        // Placeholders are {0}, {1}, and so on. For example, "Score {0}" with 5 gives "Score 5".
        // An unmatched brace in the text makes String.Format throw a FormatException.
        return String.Format(text, args); //just apply arguments
    }

    /// <summary>
    /// Changes the current langiage to another
    /// </summary>
    /// <param name="language">two letters presenting a 2 letter language code</param>
    public void ChangeLanguge(string language)
    {
        // Listeners run after the new table is in place, so they read the new text.
        LoadLocalizedText(language);
        if (OnUpdateLocalizationTexts != null)
        {
            OnUpdateLocalizationTexts.Invoke();
        }
    }
}
