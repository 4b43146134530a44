using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
    [SerializeField]
    string sceneName;
    private AsyncOperation loadingOperation;

    [SerializeField]
    Slider progressBar;

    // Start is called before the first frame update
    void Start()
    {
        loadingOperation = SceneManager.LoadSceneAsync(sceneName);
    }

    // Update is called once per frame
    void Update()
    {
        // Async load progress stops at 0.9 until the scene activates, so dividing by 0.9 maps it
        // to 0..1; for example, 0.45 shows as 0.5.
        progressBar.value = Mathf.Clamp01(loadingOperation.progress / .9f);
    }
}
