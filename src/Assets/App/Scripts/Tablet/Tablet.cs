/*
 * Shared base for the inspection checklist tablet used by the 2D and VR variants. It owns the
 * TabletObject rows and their panels. Start shows only the rows that are not for the Truck
 * inspection. Either continue event then shows only the rows that are not for the Miner
 * inspection. The done step plays a sound and has every row reveal its result. The event handlers
 * are attached in OnEnable and removed in OnDisable, so they are active only while this object is
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tablet : MonoBehaviour
{
    [SerializeField]
    protected GameObject workCardCanvas;

    [SerializeField]
    protected GameObject dialogueCanvas;    

    [SerializeField]
    protected List<TabletObject> tabletObjects;

    [SerializeField]
    protected GameObject doneButtonPanel;

    [SerializeField]
    protected GameObject backToMenuPanel;

    [SerializeField]
    protected Scrollbar verticalScrollBar;

    [SerializeField]
    protected AnswerDetailPanel summaryPanel;
    /// <summary>
    /// Not serialized; subclasses assign it in Awake through AudioSource. While it is null,
    /// PlayAudio does nothing.
    /// </summary>
    private AudioSource audioSource;
    
    public AnswerDetailPanel SummaryPanel
    {
        get
        {
            return summaryPanel;
        }
        set
        {
            summaryPanel = value;
        }
    }

    public List<TabletObject> TabletObjects 
    {
        get
        {
            return tabletObjects;
        }
        set
        {
            tabletObjects = value;
        }
    }

    public GameObject DoneButtonPanel
    {
        get
        {
            return doneButtonPanel;
        }
        set
        {
            doneButtonPanel = value;
        }
    }

    public GameObject BackToMenuPanel
    {
        get
        {
            return backToMenuPanel;
        }
        set
        {
            backToMenuPanel = value;
        }
    }

    public Scrollbar VerticalScrollBar
    {
        get
        {
            return verticalScrollBar;
        }
        set
        {
            verticalScrollBar = value;
        }
    }

    public AudioSource AudioSource
    {
        get
        {
            return audioSource;
        }
        set
        {
            audioSource = value;
        }
    }

    void Start()
    {
        HideTabletObjects(InspectedObject.Truck);
    }

    private void OnEnable()
    {
        InspectPlayer2d.ContinueButtonClicked += ContinueButtonClicked;
        FinishInspectVR.ContinueButtonClicked += ContinueButtonClicked;
    }

    private void OnDisable()
    {
        InspectPlayer2d.ContinueButtonClicked -= ContinueButtonClicked;
        FinishInspectVR.ContinueButtonClicked -= ContinueButtonClicked;
    }

    void TabletCheckDone()
    {
        doneButtonPanel.SetActive(false);
        backToMenuPanel.SetActive(true);
        // Value 1 moves the list back to the top under the scrollbar's default bottom-to-top
        // direction.
        verticalScrollBar.value = 1;
        for (int i = 0; i < tabletObjects.Count; i++)
        {
            // Every row is refreshed, including rows hidden by the phase filter, because
            // UpdateTableObject re-activates its own object.
            tabletObjects[i].UpdateTableObject();
        }
    }

    void ContinueButtonClicked()
    {
        HideTabletObjects(InspectedObject.Miner);
        verticalScrollBar.value = 1;
    }

    void HideTabletObjects(InspectedObject inspectedObject)
    {
        for (int i = 0; i < tabletObjects.Count; i++)
        {
            // Rows whose deviation belongs to the given object are hidden and all other rows are
            // shown, so the call selects which phase is visible.
            if (tabletObjects[i].DeviationSO.InspectedObject == inspectedObject)
            {
                tabletObjects[i].gameObject.SetActive(false);
            }
            else
            {
                tabletObjects[i].gameObject.SetActive(true);
            }
        }

        // This toggles rather than sets, so each call flips the done panel: if it starts active,
        // Start hides it and the first continue shows it again.
        doneButtonPanel.SetActive(!doneButtonPanel.activeSelf);
    }

    public void PlayAudio()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }

    /// <summary>
    /// Subclasses run their answer check before calling this, so the rows refresh after their
    /// answers are assigned.
    /// </summary>
    public virtual void DoneButtonClicked()
    {
        PlayAudio();
        TabletCheckDone();
    }

    public void ShowSummaryPanel(TabletObject tabletObject)
    {
        PlayAudio();
        // Uses the row's stored answer and detail key.
        summaryPanel.SetPanel(tabletObject.Answer, tabletObject.DetailedInfo);
    }

    public void NextButtonClicked()
    {
        PlayAudio();
        // Swaps the checklist canvas for the dialogue canvas.
        workCardCanvas.SetActive(false);
        dialogueCanvas.SetActive(true);
    }
}
