/*
 * Asset describing one deviation: a name and info text kept as localization keys, plus the
 * deviation type and the inspected object it belongs to.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DeviationSO", menuName = "Deviation/DeviationSO")]
public class DeviationSO : ScriptableObject
{ 
     [SerializeField] private string deviationName;
     [SerializeField] private string deviationInfo;

    [SerializeField] private DeviationType deviationType;
    [SerializeField] private InspectedObject inspectedObject;

    public string DeviationName { 
        get {
            // Both text getters translate the key only when a localization manager instance
            // exists; otherwise the key itself is shown.
            if (LocalizationManager.Instance != null) 
            {
                return LocalizationManager.Instance.GetLocalization(deviationName);
            }
            return deviationName;
        } 
    }

    public string DeviationInfo
    {
        get
        {
            if (LocalizationManager.Instance != null)
            {
                return LocalizationManager.Instance.GetLocalization(deviationInfo);
            }
            return deviationInfo;
        }
    }

    public DeviationType DeviationType { get { return deviationType; } set { deviationType = value; } }

    public InspectedObject InspectedObject { get { return inspectedObject; } set {inspectedObject = value; } }
}
