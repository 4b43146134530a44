/*
 * Screen-space tablet that slides its UI container between on-screen and 1380 units below,
 * following IsVisible every frame. Awake wires the done and continue UI buttons to the base
 * handlers and picks up the sibling AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tablet2D : Tablet
{
    [SerializeField]
    RectTransform uiContainer;

    [SerializeField]
    private Button doneButton;

    [SerializeField]
    private Button continueButton;
    
    private bool isVisible;

    public bool IsVisible
    {
        get
        {
            return isVisible;
        }
        set
        {
            isVisible = value;
        }
    }

    void Awake()
    {
        if (uiContainer != null)
        {
            // Starts at the hidden position, so the panel is offscreen from the first frame
            // instead of sliding away.
            uiContainer.anchoredPosition = Vector3.down * 1380;
        }

        if (doneButton != null)
        {
            doneButton.onClick.AddListener(DoneButtonClicked);
        }

        if (continueButton != null)
        {
            continueButton.onClick.AddListener(NextButtonClicked);
        }

        AudioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateContainerPosition();
    }

    void UpdateContainerPosition()
    {
        if (isVisible)
        {
            // Moves 25% of the remaining distance each frame; from -1380 it goes to -1035, then
            // -776.25, and never exactly reaches 0.
            uiContainer.anchoredPosition = Vector3.Lerp(uiContainer.anchoredPosition, Vector3.zero, .25f);
        }
        else
        {
            uiContainer.anchoredPosition = Vector3.Lerp(uiContainer.anchoredPosition, Vector3.down * 1380, .25f);
        }
    }

    public override void DoneButtonClicked()
    {
        // Answers are checked first so the base step shows up-to-date results.
        GameManager.Instance.CheckAnswers(this);
        base.DoneButtonClicked();
    }
}
