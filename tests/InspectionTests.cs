using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class InspectionTests
{
    static Deviation[] Deviations() => Find("Deviations").transform.GetComponentsInChildren<Deviation>();
    static List<Deviation> Picked() => Field<List<Deviation>>(GameManager.Instance, "pickedWorkCardItems");

    [Fact]
    public void BetweenOneAndAllFaultsArePickedAtStart()
    {
        ToTruck();
        Assert.InRange(Picked().Count, 1, Deviations().Length);
        Assert.All(Picked(), d => Assert.True(d.Picked));
    }

    [Fact]
    public void WithTheTestFlagOnlyTheTestListIsPicked()
    {
        ToTruckWith("Mirror");
        Assert.Equal(new[] { "Mirror" }, Deviations().Where(d => d.Picked).Select(d => d.name));
        Assert.Equal(30, Find("MirrorGlass").transform.localEulerAngles.z, 3);
    }

    static bool Wrong(string image) => Get<Image>(image).fillAmount is float f && f >= 0.1f && f <= 0.9f && (f <= 0.35f || f >= 0.65f);
    static bool Normal(string image) => Get<Image>(image).fillAmount is float f && f >= 0.35f && f <= 0.65f;

    [Fact]
    public void TheTemperatureFaultsShowOnTheLevelsThatTheyBreak()
    {
        for (int round = 0; round < 8; round++)
        {
            ToTruckWith("Coolant");
            bool warm = Get<VehicleTemperature>("VehicleTemperature").IsWarm;
            Assert.True(Wrong(warm ? "WarmMeter" : "ColdMeter"));
            Assert.True(Normal(warm ? "ColdMeter" : "WarmMeter"));
            Assert.True(Normal("ThermometerWarm") && Normal("ThermometerCold"));
        }
        ToTruckWith("OutsideThermometer");
        string[] thermometer = { "ThermometerWarm", "ThermometerCold" };
        Assert.Equal(1, thermometer.Count(Wrong));
        Assert.Equal(1, thermometer.Count(Normal));
    }

    [Fact]
    public void TheEngineSoundLoopsAndTheBuzzerSoundsUnlessBroken()
    {
        ToTruckWith("EngineSound");
        Run("click ContinueButton", "frames 120");
        Assert.Contains("playing=True", Output("show Engine"));
        Assert.Contains("playing=True", Output("show ReversingBuzzer"));
    }

    [Fact]
    public void EachPickedFaultShowsItself()
    {
        ToTruckWith();
        Assert.DoesNotContain(Deviations(), d => d.Picked);
        Run("frames 100");
        Assert.True(Get<AudioSource>("ReversingBuzzer").isPlaying);
        DeviationPicker picker = Get<DeviationPicker>("GameManager");
        foreach (Deviation deviation in Deviations())
        {
            Assert.Single(picker.GetDeviationObjects(new List<Deviation> { deviation }));
            Assert.True(deviation.Picked);
        }
        Assert.True(Get<AudioSource>("Engine").isPlaying);
        Run("frames 100");
        Assert.InRange(Field<float>(Get<DeviationFuelLevel>("FuelGauge"), "angleOn"), -90, -75);
        Assert.InRange(Field<float>(Get<DeviationDashboard>("Gauges"), "angleOn"), -10, 10);
        Assert.InRange(Find("BrakePressureNeedle").transform.localEulerAngles.z, 280, 310);
        Assert.True(Wrong("HydraulicOilLevel"));
        Assert.True(Wrong("ColdMeter") || Wrong("WarmMeter"));
        Assert.True(Wrong(Get<VehicleTemperature>("VehicleTemperature").IsWarm ? "ThermometerWarm" : "ThermometerCold"));
        Assert.False(Get<DeviationInvisible>("Blinkers").isOk);
        Assert.False(Get<Headlights>("Headlights").IsFine);
        Assert.False(Get<AudioSource>("ReversingBuzzer").isPlaying);
        Assert.False(Active("Helmet"));
        Assert.False(Active("SafetyGlasses"));
        Assert.False(Active("WindshieldIntact"));
        Assert.True(Active("WindshieldCracked"));
        Assert.Equal(Find("ExtinguisherWrongPlace").transform.localPosition, Find("FireExtinguisher").transform.localPosition);
        Assert.Equal(0.55f, Find("Hose").transform.localPosition.magnitude, 3);
        Assert.False(Active("TyreIntact"));
        GroupItem cut = Find("Tyres").GetComponentInChildren<GroupItem>();
        Assert.Same(cut.DeviationSO, Get<Deviation>("Tyres").DeviationSO);
    }

    static readonly string[] Miner = { "Helmet", "SafetyGlasses" };
    static IEnumerable<string> Truck() => System.Enum.GetNames<DeviationType>().Except(Miner);

    [Fact]
    public void TheEquipmentCheckComesFirstAndContinueEndsIt()
    {
        ToTruck();
        Assert.False(Active("Joysticks"));
        Assert.False(Active("PlayerCamera"));
        Assert.True(Active("InspectView"));
        Assert.True(GameManager.Instance.EquipmentCheck);
        Assert.All(Miner, item => Assert.True(Active(item + ".Item")));
        Assert.All(Truck(), item => Assert.False(Active(item + ".Item")));
        Assert.False(Active("DonePanel"));

        Run("touch 0 Moved 900 500 -25 0", "frames 1");
        Assert.Equal(10, Find("Character").transform.eulerAngles.y, 3);
        Camera camera = Get<Camera>("InspectCamera");
        Run("touch 0 Moved 700 500 -100 -100", "touch 1 Moved 1300 500 100 -100", "frames 1");
        Assert.Equal(1.2f, camera.transform.localPosition.y, 3);
        Assert.Equal(40, camera.fieldOfView, 3);
        Run("touch 0 Moved 100 500 -1000 0", "touch 1 Moved 1800 500 1000 0", "frames 1");
        Assert.Equal(25, camera.fieldOfView);
        Run("touch 0 Moved 900 500 1000 0", "touch 1 Moved 1000 500 -1000 0", "frames 1");
        Assert.Equal(60, camera.fieldOfView);

        Run("click ContinueButton", "frames 1");
        Assert.True(Active("Joysticks"));
        Assert.True(Active("PlayerCamera"));
        Assert.False(Active("InspectView"));
        Assert.False(GameManager.Instance.EquipmentCheck);
        Assert.All(Miner, item => Assert.False(Active(item + ".Item")));
        Assert.All(Truck(), item => Assert.True(Active(item + ".Item")));
        Assert.True(Active("DonePanel"));
        Assert.Same(Camera.main, Field<Camera>(Get<TeleportPanel>("TeleportPanel"), "mainCamera"));
        Assert.Same(Get<Camera>("PlayerCamera"), Camera.main);
    }

    [Fact]
    public void TheWorkCardSlidesInAndMarksEachItem()
    {
        AtTruck();
        RectTransform container = Get<RectTransform>("TabletContainer");
        Run("click TabletButton", "frames 60");
        Assert.Equal(0, container.anchoredPosition.y, 1);
        Run("click TabletCloseButton", "frames 60");
        Assert.Equal(-1380, container.anchoredPosition.y, 1);

        TabletObject item = Get<TabletObject>("Headlights.Item");
        RectTransform mark = Get<RectTransform>("Headlights.CheckMark");
        Assert.False(mark.gameObject.activeSelf);
        Run("click Headlights.Ok");
        Assert.True(item.IsOk);
        Assert.True(mark.gameObject.activeSelf);
        Assert.Equal(Get<RectTransform>("Headlights.Ok").anchoredPosition, mark.anchoredPosition);
        Run("click Headlights.NotOk");
        Assert.False(item.IsOk);
        Assert.Equal(Get<RectTransform>("Headlights.NotOk").anchoredPosition, mark.anchoredPosition);
        Get<TabletOption2D>("Headlights.Item").SetOk();
        Assert.True(item.IsOk);
        Get<TabletOption2D>("Headlights.Item").SetNotOk();
        Assert.False(item.IsOk);
    }

    [Fact]
    public void DoneGradesEveryItemAndLocksTheCard()
    {
        AtTruck();
        foreach (string item in Truck().Where((_, i) => i % 2 == 0)) Run("click " + item + ".Ok");
        Get<Scrollbar>("Scrollbar").value = 0;
        Run("click DoneButton");
        var picked = Picked().Select(d => d.DeviationSO.DeviationType).ToList();
        foreach (TabletObject item in Get<Tablet2D>("Tablet2D").TabletObjects)
        {
            string name = item.DeviationSO.DeviationType.ToString();
            bool right = item.IsOk != picked.Contains(item.DeviationSO.DeviationType);
            Assert.Equal(right ? Answer.Right : Answer.Wrong, item.Answer);
            Assert.Equal(right ? "OIKEIN" : "VÄÄRIN", Text(name + ".AnswerText"));
            Assert.Equal(!right, Active(name + ".ShowAnswer"));
            Assert.Equal(right, Get<Image>(name + ".CheckMark").color.g == 0.8f);
            Assert.False(Get<Button>(name + ".Ok").interactable || Get<Button>(name + ".NotOk").interactable);
        }
        Assert.False(Active("DonePanel"));
        Assert.True(Active("BackToMenuPanel"));
        Assert.Equal(1, Get<Scrollbar>("Scrollbar").value);
    }

    [Fact]
    public void AWrongAnswerShowsItsDetail()
    {
        ToTruckWith("Mirror");
        Run("click ContinueButton");
        string picked = "Mirror", clean = "Windshield";
        Run("click " + picked + ".Ok", "click DoneButton", "click " + picked + ".ShowAnswer");
        Assert.True(Active("AnswerDetailPanel"));
        Assert.Equal("VÄÄRIN", Text("AnswerDetailVerdict"));
        Assert.Equal(Get<TabletObject>(picked + ".Item").DeviationSO.DeviationInfo, Text("AnswerDetailText"));
        Run("click HideAnswerButton");
        Assert.False(Active("AnswerDetailPanel"));
        Run("click " + clean + ".ShowAnswer");
        Assert.Equal("Tässä kohdassa ei ollut turvallisuuspoikkeamaa.", Text("AnswerDetailText"));
        Run("click HideAnswerButton");

        Get<Tablet2D>("Tablet2D").ShowSummaryPanel(Get<TabletObject>(picked + ".Item"));
        Assert.True(Active("AnswerDetailPanel"));
        Assert.Equal(Get<TabletObject>(picked + ".Item").DeviationSO.DeviationInfo, Text("AnswerDetailText"));
    }

    [Fact]
    public void TheWorkerReportsToHisSupervisor()
    {
        ToTruck();
        foreach (string item in Miner) Run("click " + item + ".Ok");
        Run("click ContinueButton");
        foreach (string item in Truck().Where(t => t != "Headlights")) Run("click " + item + ".Ok");
        Run("click Headlights.NotOk", "click DoneButton", "click NextButton");
        Assert.False(Active("WorkCard"));
        Assert.True(Active("Dialogue"));
        Assert.False(Active("DialogueMessage"));
        Run("click SendMessageButton");
        Assert.Equal("Löysin tarkastuksessa seuraavat poikkeamat: ajovalot", Text("DialogueMessage"));
        Assert.Equal("Kiitos ilmoituksesta! Hoidetaan asia ennen kuin auto lähtee ajoon.", Text("DialogueReply"));
        Get<TabletObject>("Headlights.Item").OkButtonOnClicked();
        Run("click SendMessageButton");
        Assert.Equal("Kaikki tarkastamani kohdat olivat kunnossa.", Text("DialogueMessage"));
        Run("click DialogueDoneButton", "frames 1");
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
