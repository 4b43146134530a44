/*
 * Grades a tablet answer against whether a deviation was applied. The answer is right when the
 * user's OK mark is the opposite of Picked, and wrong otherwise.
 */
using UnityEngine;

public class DeviationAnswerChecker : MonoBehaviour
{
    #region DEVIATION
    /// <summary>
    /// Check single deviation item
    /// </summary>
    /// <param name="tabletObject"></param>
    /// <param name="deviation"></param>
    public void CheckUserAnswer(TabletObject tabletObject, Deviation deviation)
    {
        // A missing deviation leaves the answer Empty instead of grading it.
        if(deviation == null)
        {
            tabletObject.Answer = Answer.Empty;
            return;
        }
        if (deviation.Picked)
        {
            if (tabletObject.IsOk)
            {
                tabletObject.Answer = Answer.Wrong;
            }
            else
            {
                tabletObject.Answer = Answer.Right;
            }
        }
        else
        {
            if (tabletObject.IsOk)
            {
                tabletObject.Answer = Answer.Right;
            }
            else
            {
                tabletObject.Answer = Answer.Wrong;
            }
        }
    }

    #endregion

    /// <summary>
    /// With no deviation to compare against, marking OK is right and marking not OK is wrong.
    /// </summary>
    public void CheckEmptyDeviation(TabletObject tabletObject)
    {
        if (tabletObject.IsOk)
        {
            tabletObject.Answer = Answer.Right;
        }
        else
        {
            tabletObject.Answer = Answer.Wrong;
        }
    }
}
