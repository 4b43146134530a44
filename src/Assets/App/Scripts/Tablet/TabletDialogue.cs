using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dialogue with the supervisor after the work card is done
/// </summary>
public class TabletDialogue : MonoBehaviour
{
    [SerializeField]
    Tablet tablet;

    [SerializeField]
    Text messageText;

    [SerializeField]
    Text replyText;

    /// <summary>
    /// Reports the items marked not OK on the tablet and shows the supervisor's reply
    /// </summary>
    public void SendMessageToSupervisor()
    {
        List<string> deviations = new List<string>();
        for (int i = 0; i < tablet.TabletObjects.Count; i++)
        {
            if (!tablet.TabletObjects[i].IsOk)
            {
                deviations.Add(tablet.TabletObjects[i].DeviationSO.DeviationName);
            }
        }

        if (deviations.Count > 0)
        {
            messageText.text = LocalizationManager.Instance.GetLocalization("_dialogueDeviations", string.Join(", ", deviations));
        }
        else
        {
            messageText.text = LocalizationManager.Instance.GetLocalization("_dialogueAllOk");
        }

        replyText.text = LocalizationManager.Instance.GetLocalization("_dialogueReply");
        messageText.gameObject.SetActive(true);
        replyText.gameObject.SetActive(true);
    }
}
