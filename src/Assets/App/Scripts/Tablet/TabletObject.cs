/*
 * One checklist row for a single deviation. The user marks it ok or not ok, which moves a check
 * mark onto the chosen button. Once the tablet's done step calls UpdateTableObject, both choices
 * are locked and the row shows whether its Answer was right. Without XR, the UI buttons call the
 * click handlers, wired in Awake. In XR, TabletOption pointer buttons call the same handlers.
 * Answer is assigned from outside, and IsOk is set by the click handlers or by TabletOption2D.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabletObject : MonoBehaviour
{
    [SerializeField]
    DeviationSO deviationSO;

    /// <summary>
    /// Stays false until a choice is made, so an untouched row reads as not ok.
    /// </summary>
    private bool isOk;

    [SerializeField]
    private Text titleText;

    [SerializeField]
    private RectTransform checkMark;

    [SerializeField]
    private RectTransform buttonOk;

    [SerializeField]
    private RectTransform buttonNotOk;

    [SerializeField]
    private Button okButton;

    [SerializeField]
    private Button notOkButton;

    /// <summary>
    /// Assigned through Answer by outside code; the result display and ShowAnswerDetailPanel read
    /// it.
    /// </summary>
    Answer answer;
    /// <summary>
    /// Filled by SetDetailedInfo only when the answer is not right.
    /// </summary>
    string detailedInfo;

    [SerializeField]
    private GameObject answerPanel;

    [SerializeField]
    private Text answerText;

    [SerializeField]
    private GameObject showAnswerButton;

    [SerializeField]
    private Color greenColor;

    [SerializeField]
    private AnswerDetailPanel answerDetailPanel;

    AudioSource audioSource;

    public DeviationSO DeviationSO {
        get
        {
            return deviationSO;
        }
        set
        {
            deviationSO = value;
        }
    }

    public bool IsOk
    {
        get
        {
            return isOk;
        }
        set
        {
            isOk = value;
        }
    }

    public Answer Answer
    {
        get 
        {
            return answer;
        }
        set
        {
            answer = value;
        }
    }

    public string DetailedInfo
    {
        get
        {
            return detailedInfo;
        }
        set
        {
            detailedInfo = value;
        }
    }

    void Awake()
    {
        audioSource = GetComponentInParent<AudioSource>();
        
        // Listeners are added only without XR; in XR, TabletOption calls the same handlers through
        // the pointer.
        if (!UnityEngine.XR.XRSettings.enabled)
        {
            if (okButton != null)
            {
                okButton.onClick.AddListener(OkButtonOnClicked);
            }

            if (notOkButton != null)
            {
                notOkButton.onClick.AddListener(NotOkButtonOnClicked);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if (deviationSO != null && titleText != null)
        {
            // The title is the localized check label plus the deviation name, and it is skipped
            // when either reference is missing.
            titleText.text = LocalizationManager.Instance.GetLocalization("_check") + " " + deviationSO.DeviationName;
        }

        // The check mark stays hidden until a choice is made; checkMark must be assigned, since
        // this line dereferences it unconditionally.
        checkMark.gameObject.SetActive(false);
    }

    void SetDetailedInfo()
    {
        // When the row was marked ok, the detail is the deviation's own info; otherwise it is the
        // localized no-deviation text.
        if (isOk)
        {
            DetailedInfo = deviationSO.DeviationInfo;
        }
        else
        {
            DetailedInfo = LocalizationManager.Instance.GetLocalization("_noSecurityDeviation");
        }
    }

    void PlayAudio()
    {
        if (audioSource != null) 
        {
            audioSource.Play();
        }
    }

    public void UpdateTableObject()
    {
        // Re-activates the row itself, so rows hidden by the phase filter also show their result.
        answerPanel.SetActive(true);
        gameObject.SetActive(true);
        // In XR, disabling the colliders stops pointer raycasts from hitting the choices; without
        // XR, the UI buttons are made non-interactable instead.
        if (UnityEngine.XR.XRSettings.enabled)
        {
            buttonOk.gameObject.GetComponent<BoxCollider>().enabled = false;
            buttonNotOk.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            buttonOk.gameObject.GetComponent<Button>().interactable = false;
            buttonNotOk.gameObject.GetComponent<Button>().interactable = false;
        }

        // A right answer turns the mark and text green and hides the show-answer button; any other
        // answer stores detail info and offers that button.
        if (answer == Answer.Right)
        {
            checkMark.gameObject.GetComponent<Image>().color = greenColor;
            answerText.color = greenColor;
            answerText.text = LocalizationManager.Instance.GetLocalization("_correct").ToUpper();
            showAnswerButton.SetActive(false);
        }
        else
        {
            answerText.text = LocalizationManager.Instance.GetLocalization("_incorrect").ToUpper();
            SetDetailedInfo();
            showAnswerButton.SetActive(true);
        }

        // Shows the mark even when no choice was ever made, leaving it at its default position.
        if (!checkMark.gameObject.activeSelf)
        {
            checkMark.gameObject.SetActive(true);
        }
    }

    public void ShowAnswerDetailPanel()
    {
        answerDetailPanel.SetPanel(answer, DetailedInfo);
    }

    /// <summary>
    /// Reached from the UI listener or from TabletOption; repeated clicks only move the mark again.
    /// </summary>
    public void OkButtonOnClicked()
    {
        PlayAudio();

        isOk = true;
        // The anchored position is copied directly, so the mark lands on the button only when both
        // share the same parent layout.
        checkMark.anchoredPosition = buttonOk.anchoredPosition;

        if (!checkMark.gameObject.activeSelf)
        {
            checkMark.gameObject.SetActive(true);
        }
    }

    public void NotOkButtonOnClicked()
    {
        PlayAudio();

        isOk = false;
        checkMark.anchoredPosition = buttonNotOk.anchoredPosition;

        if (!checkMark.gameObject.activeSelf)
        {
            checkMark.gameObject.SetActive(true);
        }
    }
}
