using System.Collections.Generic;
using UnityEngine;

public class DeviationDrawGroupItem : Deviation
{
    [SerializeField] private bool showDefaultObject;
    [SerializeField] private GameObject defaultObject;
    [SerializeField] private List<GroupItem> groupItems;

    public override void DoAction()
    {
        // With a null or empty list nothing changes.
        if (groupItems != null && groupItems.Count > 0)
        {
            defaultObject.SetActive(showDefaultObject);

            //Random an integer between 0 and groupItems.Count 
            int containerIndex = Random.Range(0, groupItems.Count);

            //If null, not a random one, set deviation on last minute.
            if (DeviationSO == null)
            {
                DeviationSO = groupItems[containerIndex].DeviationSO;
            }

            // With showDefaultObject the default stays visible and takes the chosen item's pose;
            // otherwise the chosen item appears instead.
            groupItems[containerIndex].gameObject.SetActive(!showDefaultObject);
            //Chance transform of default object
            if(showDefaultObject)
            {
                defaultObject.transform.position = groupItems[containerIndex].gameObject.transform.position;
                defaultObject.transform.rotation = groupItems[containerIndex].gameObject.transform.rotation;
            }
        }
    }
}
