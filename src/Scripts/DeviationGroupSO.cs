/*
 * Asset that groups related deviations under a name and a work card type, with an Answer slot
 * filled at runtime. The name is stored as a key and passed through the localization manager when
 * one exists.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DeviationGroupSO", menuName = "Deviation/DeviationGroupSO")]
public class DeviationGroupSO : ScriptableObject
{
    [SerializeField] private string groupName;
    public string GroupName { 
        get {
            // Without a localization manager, the raw stored key is returned unchanged.
            if (LocalizationManager.Instance != null)
            {
                return LocalizationManager.Instance.GetLocalization(groupName);
            }
            return groupName;
        }
    }

    [SerializeField] private DeviationType workCardType;
    public DeviationType WorkCardType { get { return workCardType; } set { workCardType = value; } }

    /// <summary>
    /// Has no SerializeField, so the answer is not saved in the asset.
    /// </summary>
    private Answer answer;
    public Answer Answer { get { return answer; } set { answer = value; } }

    [SerializeField] private List<Deviation> deviationList;
    public List<Deviation> DeviationList { get { return deviationList; } set { deviationList = value; } }



}
