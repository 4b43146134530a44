using UnityEngine;

public class WorkCardObjectTest : Deviation
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //tää testillä korvataan se skripti joka laittaa workcardin aktiiviseks, kun asetetaan HUB:sta
    public override void DoAction()
    {
        gameObject.SetActive(false);
    }
}
