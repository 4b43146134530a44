/*
 * Holds the DeviationSO that one group option stands for.
 */
using UnityEngine;

public class GroupItem : MonoBehaviour
{
    [SerializeField] private DeviationSO deviationSO;

    public DeviationSO DeviationSO { get { return deviationSO; } set { deviationSO = value; } }
}
