using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Build;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GradingTests
{
    static DeviationSO Check(DeviationType type, InspectedObject inspected = InspectedObject.Truck)
    {
        DeviationSO so = ScriptableObject.CreateInstance<DeviationSO>();
        Set(so, "deviationType", type, "inspectedObject", inspected, "deviationName", "_" + type, "deviationInfo", "_" + type + "Info");
        return so;
    }

    [Fact]
    public void AnItemIsRightWhenMarkedNotOkExactlyWhenItsDeviationWasPicked()
    {
        Engine.Reset();
        GameManager manager = null;
        Tablet tablet = null;
        Engine.RegisterScene("Grading", () =>
        {
            GameObject deviations = Go("Deviations");
            Add<Deviation>(Go("Headlight", deviations), "deviationSO", Check(DeviationType.Headlights));
            GameObject managers = Go("GameManager");
            managers.AddComponent<DeviationPicker>();
            managers.AddComponent<DeviationAnswerChecker>();
            manager = Add<GameManager>(managers, "deviationsParentObject", deviations);
            GameObject card = Go("Tablet");
            tablet = card.AddComponent<Tablet>();
            tablet.TabletObjects = new List<TabletObject>();
            foreach (DeviationType type in new[] { DeviationType.Headlights, DeviationType.Mirror })
            {
                TabletObject item = Go(type.ToString(), card).AddComponent<TabletObject>();
                item.DeviationSO = Check(type);
                tablet.TabletObjects.Add(item);
            }
            card.SetActive(false);
        });
        Engine.LoadScene("Grading");
        Engine.Frame();

        TabletObject picked = tablet.TabletObjects[0], clean = tablet.TabletObjects[1];
        foreach (bool ok in new[] { true, false })
        {
            picked.IsOk = clean.IsOk = ok;
            manager.CheckAnswers(tablet);
            Assert.Equal(ok ? Answer.Wrong : Answer.Right, picked.Answer);
            Assert.Equal(ok ? Answer.Right : Answer.Wrong, clean.Answer);
        }
    }
}
