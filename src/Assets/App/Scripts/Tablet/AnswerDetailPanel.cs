/*
 * Fills the panel with an upper-cased, localized correct or incorrect heading and a localized
 * detail text, then shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerDetailPanel : MonoBehaviour
{
    [SerializeField]
    Text answerText;

    [SerializeField]
    Text detailText;

    public void SetPanel(Answer answer, string detail)
    {
        if (answer == Answer.Right)
        {
            answerText.text = LocalizationManager.Instance.GetLocalization("_correct").ToUpper();
        } else
        {
            answerText.text = LocalizationManager.Instance.GetLocalization("_incorrect").ToUpper();
        }
        // The detail argument is used as a localization key, not as text to display.
        detailText.text = LocalizationManager.Instance.GetLocalization(detail);
        gameObject.SetActive(true);
    }
}
