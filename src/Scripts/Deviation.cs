/*
 * Base for a fault that can be applied to the scene: Picked marks it as chosen, DeviationSO holds
 * its data, and subclasses override DoAction to apply it.
 */
using UnityEngine;
using UnityEngine.Events;

public class Deviation : MonoBehaviour
{
    private bool picked = false;

    [SerializeField] private DeviationSO deviationSO;

    public bool Picked { get { return picked; } set { picked = value; } }

    public DeviationSO DeviationSO { get { return deviationSO; } set { deviationSO = value; } }

    public virtual void DoAction()
    {

    }  
}
