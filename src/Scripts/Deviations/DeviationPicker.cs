using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chooses which deviations of a group become faults and applies them.
/// </summary>
public class DeviationPicker : MonoBehaviour
{
    private int maxPickedObjects;

    private List<Deviation> deviationList = new List<Deviation>();
    private List<Deviation> pickedDeviationsList;

    private void PickOnlyDeviation()
    {
        // Precondition: the list holds at least one item.
        deviationList[0].Picked = true;

        deviationList[0].DoAction();
        pickedDeviationsList.Add(deviationList[0]);
        deviationList.Remove(deviationList[0]);
    }
    private void PickRandomDeviations()
    {
        //get random defect from list
        int pickedIndex = Random.Range(0, deviationList.Count);
        // Picked items are removed from deviationList, so later draws only see the rest.
        Deviation deviation = deviationList[pickedIndex];

        //if selected list doesn't contain object
        if (!pickedDeviationsList.Contains(deviation))
        {
            //set this bool to true, so we know if user missed this
            deviation.Picked = true;

            //call virtual function
            deviation.DoAction();

            //add to chosen defects list
            pickedDeviationsList.Add(deviation);

            //remove this from original list
            deviationList.Remove(deviation);
        }
    }
    /// <summary>
    /// deviationList aliases the caller's list, so picked items are removed from the caller's list
    /// as well.
    /// </summary>
    public List<Deviation> GetDeviationObjects(List<Deviation> deviationItems)
    {
        deviationList = deviationItems;
        pickedDeviationsList = new List<Deviation>();

        // Any exception is logged and whatever was picked so far is returned; a null list ends
        // here with an empty result.
        try
        {
            //one item in list
            if (deviationItems.Count == 1)
            {
                PickOnlyDeviation();
            }
            //random amount of items
            else if (deviationItems.Count > 1)
            {

                //Defects amount between 1 and list items amount (eg. car wheels 4 items)
                maxPickedObjects = Random.Range(1, deviationItems.Count + 1);

                // Stops once enough are picked or nothing is left to pick.
                while (pickedDeviationsList.Count < maxPickedObjects && deviationList.Count > 0)
                {
                    PickRandomDeviations();
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("GetDeviationObjects: " + e.Message);
        }

        return pickedDeviationsList;
    }
}
