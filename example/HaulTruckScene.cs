/*
 * Builds the haul truck inspection scene in code. Build first fills the shared checks table with
 * one DeviationSO per DeviationType. It then lays out the ground and walkable areas, the truck
 * with its fault objects and controls, the worker, the touch-screen player, the VR player and,
 * last, the hint buttons. Fault objects and both tablets take their DeviationSO from checks, so it
 * must be filled before any of them is made. Build2D and BuildVR find truck objects by name
 * through Named, which returns the latest match, so the truck must be built before either player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The HaulTruck scene: the worker, the truck with its faults and controls, the 2D player with the touch
/// screen UI and tablet, the VR player with the VR tablet and menus. Metres, the truck's front towards +Z.
/// </summary>
public static class HaulTruckScene
{
    /// <summary>
    /// Used for the GameManager's 3D button on-material and as greenColor on every row of both the
    /// 2D and the VR tablet.
    /// </summary>
    static readonly Color Green = new Color(0.2f, 0.8f, 0.2f);
    /// <summary>
    /// One DeviationSO per DeviationType, refilled on every Build. A fault and its tablet row read
    /// the same entry, so they share one asset; only the two tyre cuts get assets of their own.
    /// </summary>
    static Dictionary<DeviationType, DeviationSO> checks;

    public static void Build()
    {
        // Filled first because Fault, the blinkers and both tablets index it by type.
        // Enum.GetValues covers every type, so no later lookup can miss. Passing null for info
        // gives each check the default key plus Info.
        checks = Enum.GetValues<DeviationType>().ToDictionary(t => t, t => Check(t, null));
        Go("LocalizationManager").AddComponent<LocalizationManager>();
        GameObject managers = Go("GameManager");
        managers.AddComponent<DeviationPicker>();
        managers.AddComponent<DeviationAnswerChecker>();
        GameObject deviations = Go("Deviations");
        // GameManager gets the Deviations parent, which holds every fault object made below, plus
        // the two button colours.
        Add<GameManager>(managers, "deviationsParentObject", deviations, "button3DOnMaterial", Green, "button3DOffMaterial", new Color(0.4f, 0.4f, 0.4f));
        Go("EventSystem").AddComponent<EventSystem>();
        GameObject vr = Go("VR");
        GameObject flat = Go("2D");
        // SelectType is handed both mode roots; the VR and 2D players are both built in full
        // below.
        Add<SelectType>(Go("SelectType"), "typeVR", vr, "type2d", flat);

        // A 60 by 60 m collider 0.1 m thick whose centre is 0.05 m down, so its top face lies at y
        // 0.
        Add<BoxCollider>(Go("Ground", null, 0, -0.05f, 0), "size", new Vector3(60, 0.1f, 60));
        NavMesh.DeclareWalkable(new Vector3(-11, 0, 0), new Vector3(18, 0.02f, 20));
        // This second area is at the same point as CabFloorVR in BuildVR, the cab floor that the
        // VR rig teleports onto.
        NavMesh.DeclareWalkable(new Vector3(-0.8f, 1.5f, 2), new Vector3(1, 0.02f, 1));
        // Must run before Build2D and BuildVR, which look up Blinkers, LightSystem,
        // TruckColliders, DoorOutside and DriverSeat by name; Named throws if a name was never
        // built.
        GameObject truck = Truck(deviations);
        GameObject character = Go("Character", null, -10, 0.4f, -4);
        Add<ChangePosition>(Go("CharacterModel", character), "parentTransform", character.transform);
        GameObject helmet = Go("Helmet", character, 0, 1.8f, 0);
        Fault<DeviationShowHideObject>("HelmetCheck", deviations, DeviationType.Helmet, "deviationObject", helmet);
        // The glasses fault object stands beside the worker: the character is at (-10, 0.4, -4)
        // and the glasses 1.7 m up at z -3.9.
        Fault<WorkCardObjectTest>("SafetyGlasses", deviations, DeviationType.SafetyGlasses).transform.localPosition = new Vector3(-10, 1.7f, -3.9f);

        // Hints needs both cameras, the 2D player camera returned here and the Camera on the VR
        // head returned next, so it runs last.
        Camera playerCamera = Build2D(flat, character, truck);
        GameObject head = BuildVR(vr, managers);
        Hints(playerCamera, head.GetComponent<Camera>());
    }

    /// <summary>
    /// Builds a DeviationSO whose name key is the type name with its first letter lowered and an
    /// underscore in front. For SafetyGlasses the key is _safetyGlasses and, when info is null, the
    /// info key is _safetyGlassesInfo. Types whose value is not above SafetyGlasses inspect the
    /// Miner; all later ones inspect the Truck.
    /// </summary>
    static DeviationSO Check(DeviationType type, string info)
    {
        string key = "_" + char.ToLower(type.ToString()[0]) + type.ToString().Substring(1);
        DeviationSO so = ScriptableObject.CreateInstance<DeviationSO>();
        InspectedObject inspected = type <= DeviationType.SafetyGlasses ? InspectedObject.Miner : InspectedObject.Truck;
        Set(so, "deviationName", key, "deviationInfo", info ?? key + "Info", "deviationType", type, "inspectedObject", inspected);
        return so;
    }

    /// <summary>
    /// Makes a child of deviations called name and adds T to it with the given name/value pairs. It
    /// then attaches the type's shared DeviationSO from checks, so Build must already have filled
    /// checks. T is returned so that callers can move or extend the object.
    /// </summary>
    static T Fault<T>(string name, GameObject deviations, DeviationType type, params object[] fields) where T : Deviation
    {
        T deviation = Add<T>(Go(name, deviations), fields);
        deviation.DeviationSO = checks[type];
        return deviation;
    }

    /// <summary>A 3D button on the UI layer, for touches and the laser pointers</summary>
    static T Button3D<T>(string name, GameObject parent, float x, float y, float z, params object[] fields) where T : Button3D
    {
        GameObject go = Go(name, parent, x, y, z);
        go.layer = UILayer;
        // A 0.2 m cube is the target that touches and pointers hit; the renderer and sound source
        // are added before T itself.
        Add<BoxCollider>(go, "size", new Vector3(0.2f, 0.2f, 0.2f));
        go.AddComponent<MeshRenderer>();
        go.AddComponent<AudioSource>();
        return Add<T>(go, fields);
    }

    /// <summary>
    /// Builds the truck root with its colliders, lights, gauges, controls, name panels and teleport
    /// buttons. Every fault goes under deviations instead, and the truck root is returned.
    /// </summary>
    static GameObject Truck(GameObject deviations)
    {
        GameObject truck = Go("Truck");
        // One 3 by 2 by 8 m box raised 1.5 m stands for the whole body; BuildVR hands this object
        // to its teleport buttons.
        Add<BoxCollider>(Go("TruckColliders", truck), "center", new Vector3(0, 1.5f, 0), "size", new Vector3(3, 2, 8));
        GameObject dashboard = Go("Dashboard", truck, -0.8f, 2.9f, 3);

        GameObject beams = Go("HeadlightBeams", truck, 0, 1.5f, 4.5f);
        MeshRenderer lens = Go("HeadlightLens", truck, 0, 1.5f, 4).AddComponent<MeshRenderer>();
        GameObject headlights = Go("Headlights", truck);
        Add<Headlights>(headlights, "lights", beams, "mr", lens);
        // The blinkers sit under deviations rather than the truck, and one object carries both the
        // DeviationInvisible fault and the Blinkers driver.
        GameObject blinkers = Go("Blinkers", deviations);
        GameObject left = Go("BlinkerLeft", blinkers, -1.4f, 1.5f, 4);
        GameObject right = Go("BlinkerRight", blinkers, 1.4f, 1.5f, 4);
        Add<DeviationInvisible>(blinkers).DeviationSO = checks[DeviationType.Blinkers];
        Add<Blinkers>(blinkers, "blinkerL", left, "blinkerR", right, "audio", blinkers.AddComponent<AudioSource>());
        // Reads Blinkers back from the object, so it has to come after the Add<Blinkers> line
        // above.
        Add<LightSystem>(Go("LightSystem", truck), "blinkers", blinkers.GetComponent<Blinkers>(), "headLights", headlights);

        GameObject temperaturePointer = Go("TemperaturePointer", dashboard, 0.3f, 0.2f, 0);
        VehicleTemperature temperature = Add<VehicleTemperature>(Go("VehicleTemperature", truck),
            "tempPointer", temperaturePointer, "defaultRot", Vector3.zero, "warmRot", new Vector3(0, 0, -60));
        Image coldMeter = Image("ColdMeter", dashboard, 0.4f, 0), warmMeter = Image("WarmMeter", dashboard, 0.5f, 0);
        // Both temperature meters, like the oil level and the outside thermometer below, start
        // half full.
        coldMeter.fillAmount = warmMeter.fillAmount = 0.5f;
        Image oilLevel = Image("HydraulicOilLevel", truck, -1.5f, 1.2f);
        oilLevel.fillAmount = 0.5f;
        Image thermometerWarm = Image("ThermometerWarm", truck, -1.5f, 1.6f), thermometerCold = Image("ThermometerCold", truck, -1.5f, 1.7f);
        thermometerWarm.fillAmount = thermometerCold.fillAmount = 0.5f;
        GameObject engine = Go("Engine", truck, 0, 1.5f, 3);
        GameObject mirrorGlass = Go("MirrorGlass", truck, -1.8f, 2.8f, 3.5f);
        // Both windshields share one spot. Only the intact one starts active, and the Windshield
        // fault gets both objects to switch between.
        GameObject windshield = Go("WindshieldIntact", truck, 0, 3, 3.8f), cracked = Go("WindshieldCracked", truck, 0, 3, 3.8f);
        cracked.SetActive(false);
        GameObject tyre = Go("TyreIntact", truck, -1.4f, 0.8f, 2.5f);

        Fault<DeviationHeadlight>("HeadlightFault", deviations, DeviationType.Headlights);
        // The fuel pointer turns between 0 and -45 degrees, and the gauge pointer below between 0
        // and -60 with a -10 to 10 deviation range.
        Fault<DeviationFuelLevel>("FuelGauge", deviations, DeviationType.FuelLevel,
            "deviationObject", Go("FuelPointer", dashboard, 0.1f, 0.2f, 0), "angleOff", 0f, "angleOn", -45f);
        Fault<DeviationDashboard>("Gauges", deviations, DeviationType.Gauges, "deviationObject", Go("GaugePointer", dashboard, 0.2f, 0.2f, 0),
            "angleOff", 0f, "angleOn", -60f, "angleDeviationOff", -10f, "angleDeviationOn", 10f);
        Fault<DeviationIndicator>("BrakePressure", deviations, DeviationType.BrakePressure,
            "indicatorRectTransform", Ui("BrakePressureNeedle", dashboard, 0.6f, 0.2f).GetComponent<RectTransform>());
        Fault<DeviationLiquidLevel>("HydraulicOil", deviations, DeviationType.HydraulicOilLevel, "liquidImage", oilLevel);
        Fault<DeviationPlayAudio>("EngineSound", deviations, DeviationType.EngineSound, "audioSource", Add<AudioSource>(engine, "loop", true));
        // Coolant gets the truck's VehicleTemperature and both dashboard meters, with an optimal
        // band of 35 to 65 and a wrong band of 10 to 90.
        Fault<DeviationTemperatureLiquidLevel>("Coolant", deviations, DeviationType.CoolantLevel, "vehicleTemperature", temperature,
            "coldMeter", coldMeter, "warmMeter", warmMeter, "minOptimalValue", 35, "maxOptimalValue", 65, "minWrongValue", 10, "maxWrongValue", 90);
        Fault<DeviationChangeAngle>("Mirror", deviations, DeviationType.Mirror, "angle", 30f, "objectTransform", mirrorGlass.transform);
        GameObject wrongPlace = Go("ExtinguisherWrongPlace", deviations, -1.6f, 0.2f, -3);
        // The fault object itself sets the extinguisher's usual spot, 1.2 m up on the left side at
        // z 1. newLocationTransform is the other spot, 0.2 m up at z -3, near the rear.
        Fault<DeviationChangeLocation>("FireExtinguisher", deviations, DeviationType.FireExtinguisher, "newLocationTransform", wrongPlace.transform)
            .transform.localPosition = new Vector3(-1.6f, 1.2f, 1);
        Fault<DeviationChangeObject>("Windshield", deviations, DeviationType.Windshield, "defaultObject", windshield, "deviationObject", cracked);
        Fault<DeviationChangePosition>("Hose", deviations, DeviationType.Hose).transform.localPosition = new Vector3(-1.2f, 1.2f, -2);
        // The buzzer's AudioSource is added after the component, on the same object.
        Fault<ReversingBuzzer>("ReversingBuzzer", deviations, DeviationType.ReversingBuzzer).gameObject.AddComponent<AudioSource>();
        Fault<LiquidTempDeviation>("OutsideThermometer", deviations, DeviationType.Temperature,
            "liquidLevelWarm", thermometerWarm, "liquidLevelCold", thermometerCold);
        // Two hidden tyre cuts share the Tyres type. Front sits at z 2.5, on the intact tyre's
        // spot, and Rear at z -2.5. Each gets a new DeviationSO with info _tyreFrontInfo or
        // _tyreRearInfo instead of the shared one from checks.
        GameObject tyres = Go("Tyres", deviations);
        List<GroupItem> cuts = new List<GroupItem>();
        foreach (string cut in new[] { "Front", "Rear" })
        {
            GroupItem item = Go("TyreCut" + cut, tyres, -1.4f, 0.8f, cut == "Front" ? 2.5f : -2.5f).AddComponent<GroupItem>();
            item.DeviationSO = Check(DeviationType.Tyres, "_tyre" + cut + "Info");
            item.gameObject.SetActive(false);
            cuts.Add(item);
        }
        // The group starts with the intact tyre and gets both hidden cuts as its items.
        Add<DeviationDrawGroupItem>(tyres, "showDefaultObject", false, "defaultObject", tyre, "groupItems", cuts);

        // the controls
        GameObject cab = Go("Cab", truck);
        Button3D<PowerButton>("PowerButton", cab, -0.8f, 2.9f, 3);
        Button3D<BlinkerButton>("BlinkerButton", cab, -0.5f, 2.9f, 3);
        GameObject workLights = Go("WorkLights", truck, 0, 3.2f, 4);
        Button3D<ToggleButton>("WorkLightsButton", cab, -1.1f, 2.9f, 3, "obj", workLights);
        // The focus button is turned 180 degrees about Y to face -Z, back towards the driver seat
        // at z 2; its highlight object sits on the same point.
        Button3D<FocusButton>("DashboardFocus", cab, -0.8f, 2.6f, 3.2f, "highlightObjs", new List<GameObject> { Go("DashboardHighlight", cab, -0.8f, 2.6f, 3.2f) },
            "distance", 0.6f).transform.rotation = Quaternion.Euler(0, 180, 0);
        // The hatch hangs on the truck root, not the cab, on the left side near the rear, and
        // opens -80 degrees about Z.
        Button3D<Hatch>("Hatch", truck, -1.55f, 1.85f, -2, "openAngle", new Vector3(0, 0, -80));

        List<GameObject> names = new List<GameObject>();
        foreach (var (part, key) in new[] { ("Headlights", "_headlights"), ("Mirror", "_mirror"), ("Windshield", "_windshield") })
        {
            // Panels step 1 m back along the left side as the list grows: Headlights at z 4,
            // Mirror at z 3, Windshield at z 2. Each starts hidden.
            GameObject panel = Go("NamePanel" + part, truck, -1.6f, 3.2f, 4 - names.Count);
            Label(panel.name + "Text", panel, 0, 0, key, TextTransformType.Capitalize);
            panel.SetActive(false);
            names.Add(panel);
        }
        Add<NamePanels>(Go("NamePanels", truck), "panels", names);

        GameObject teleportPanel = Go("TeleportPanel", truck);
        GameObject teleportCanvas = Go("TeleportCanvas", teleportPanel, -2, 1.5f, 2);
        GameObject content = Go("TeleportPanelContent", teleportCanvas);
        Add<TeleportPanel>(teleportPanel, "canvas", teleportCanvas, "panel", content);
        Transform seat = Go("DriverSeat", cab, -0.8f, 2.5f, 2).transform;
        Transform door = Go("DoorOutside", truck, -2.5f, 0, 2).transform;
        door.rotation = Quaternion.Euler(0, 90, 0);
        // Both buttons get the same seat and door. Only the inside one sets lockMovement, and each
        // is wired by hand to its own teleport method.
        TeleportTruck inside = Add<TeleportTruck>(Button("TeleportInButton", content, 0, 0.1f, "_teleportInside").gameObject,
            "transformInside", seat, "transformOutside", door, "type", TeleportTruck.buttonType.inside, "lockMovement", true);
        inside.GetComponent<Button>().onClick.AddListener(inside.TeleportInside);
        TeleportTruck outside = Add<TeleportTruck>(Button("TeleportOutButton", content, 0, -0.1f, "_teleportOutside").gameObject,
            "transformInside", seat, "transformOutside", door, "type", TeleportTruck.buttonType.outside);
        outside.GetComponent<Button>().onClick.AddListener(outside.TeleportOutside);
        // The panel content starts hidden; only the canvas and the TeleportPanel stay active.
        content.SetActive(false);
        return truck;
    }

    /// <summary>
    /// Builds the touch-screen player under root: body and camera, joysticks, vehicle buttons, the
    /// 2D tablet, the in-game menu, and the inspect view that looks at the worker. It returns the
    /// player camera for Hints.
    /// </summary>
    static Camera Build2D(GameObject root, GameObject character, GameObject truck)
    {
        // Placed 7 m left of the truck and turned 90 degrees to face +X, towards the truck's left
        // side, on the Ignore Raycast layer.
        GameObject player = Go("Player", root, -7, 0, 0);
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        player.layer = IgnoreRaycastLayer;
        Camera camera = Camera("PlayerCamera", player, 0, 1.85f, 0);
        // The capsule's centre is half of its 1.85 m height, so its base rests at the player's
        // feet, and the camera sits at the top.
        CapsuleCollider body = Add<CapsuleCollider>(player, "height", 1.85f, "center", new Vector3(0, 0.925f, 0));
        player.AddComponent<Rigidbody>();
        Add<Crouch>(player, "collider", body, "camera", camera);
        Add<CameraFocus>(Go("CameraFocus", root), "_camera", camera);
        // after the player and before the inspect view: its Start takes the player camera as Camera.main
        Button3D<ZoomCanvas>("ZoomCanvas", truck, -1.55f, 1.65f, -1);

        GameObject ui = ScreenCanvas("UICanvas", root).gameObject;
        ui.AddComponent<GraphicRaycaster>();
        ui.AddComponent<UICheck>();
        GameObject joysticks = Ui("Joysticks", ui, 0, 0, 0, 0);
        // The crouch button sits at x 660, on the same side as the look stick, and both joysticks
        // are given its transform.
        Button crouch = Button("CrouchButton", joysticks, 660, 0, "_crouch", player.GetComponent<Crouch>().ToggleCrouch);
        // Makes a 300 by 300 stick 240 px below centre with a 100 by 100 knob. A negative x marks
        // it as the left stick, so the move stick at -660 is on the left and the look stick at 660
        // is on the right.
        Joystick Stick(string name, float x)
        {
            GameObject stick = Image(name, joysticks, x, -240, 300, 300).gameObject;
            return Add<Joystick>(stick, "container", stick.transform, "joystick", Image(name + "Knob", stick, 0, 0, 100, 100).transform,
                "crouchButton", crouch.transform, "playerCamera", camera, "isOnLeftSide", x < 0);
        }
        Add<JoystickMovement>(player, "playerCamera", camera, "joystickMove", Stick("MoveJoystick", -660), "joystickLook", Stick("LookJoystick", 660));

        GameObject vehicle = Ui("VehicleButtons", ui, 0, 450, 400, 60);
        // Both lookups depend on Truck having run; Named picks the latest object of that name.
        VehicleButtons vehicleButtons = Add<VehicleButtons>(vehicle, "blinkers", Named("Blinkers").GetComponent<Blinkers>(),
            "lightSystem", Named("LightSystem").GetComponent<LightSystem>());
        Button("PowerUIButton", vehicle, -110, 0, "_power", vehicleButtons.PowerButtonClicked);
        Button("BlinkerUIButton", vehicle, 110, 0, "_blinkers", vehicleButtons.BlinkerButtonClicked);

        Tablet2D tablet = Tablet2D(ui);
        GameObject menu = Ui("IngameMenu", ui, 0, 0, 0, 0);
        GameObject container = Image("MenuContainer", menu, 0, 0, 600, 800).gameObject;
        Button names = Button("NamePanelsButton", container, 0, -100, "_showNamePanels");
        // The menu's loading screen comes from MainMenuScene and targets Scenes/MainMenu.
        IngameMenu2D ingameMenu = Add<IngameMenu2D>(menu, "containerPos", container.transform, "namePanelButtonText", names.GetComponentInChildren<Text>(),
            "loadingScreen", MainMenuScene.LoadingScreen("MenuLoadingScreen", ui, "Scenes/MainMenu"));
        Button("MenuButton", ui, 860, 490, "_menu", () => ingameMenu.IsVisible = true);
        Button("MenuCloseButton", container, 0, 300, "_close", () => ingameMenu.IsVisible = false);
        Button("ReturnToMenuButton", container, 0, 100, "_returnToMenu", ingameMenu.ReturnToMenu);
        Button("RestartButton", container, 0, 0, "_restart", ingameMenu.RestartScene);
        // Wired only here because the names button was made first, so its Text could be given to
        // IngameMenu2D.
        names.onClick.AddListener(ingameMenu.ShowNamePanels);

        // The inspect view stands on the worker's spot. Its camera is 2 m towards -X and 1 m up,
        // turned to face +X, so it looks at the character at (-10, 0.4, -4).
        GameObject inspect = Go("InspectView", root, -10, 0, -4);
        Camera inspectCamera = Camera("InspectCamera", inspect, -2, 1, 0);
        inspectCamera.transform.rotation = Quaternion.Euler(0, 90, 0);
        GameObject inspectCanvas = ScreenCanvas("InspectCanvas", inspect).gameObject;
        Label("EquipmentCheckText", inspectCanvas, 0, 450, "_equipmentCheck");
        Button continueButton = Button("ContinueButton", inspectCanvas, 760, -440, "_continue");
        InspectPlayer2d inspector = Add<InspectPlayer2d>(inspect, "character", character, "camera", inspectCamera,
            "joysticks", joysticks, "playerCamera", camera.gameObject, "continueButton", continueButton);
        // Continue passes true to the inspector's SetGameObjectsActived.
        continueButton.onClick.AddListener(() => inspector.SetGameObjectsActived(true));
        return camera;
    }

    /// <summary>
    /// Returns the most recently built live object with that name. The g check skips destroyed
    /// objects, and Last throws if no object matches.
    /// </summary>
    static GameObject Named(string name) => Objects.Last(g => g && g.name == name);

    /// <summary>
    /// Builds the 2D work card: one row per DeviationType with OK, not OK and answer controls, a
    /// shared answer detail panel, done and next panels, and the supervisor dialogue. It adds open
    /// and close buttons on the screen UI and returns the Tablet2D.
    /// </summary>
    static Tablet2D Tablet2D(GameObject ui)
    {
        GameObject tabletObject = Ui("Tablet2D", ui, 0, 0, 0, 0);
        tabletObject.AddComponent<AudioSource>();
        GameObject container = Image("TabletContainer", tabletObject, 0, 0, 1200, 1000).gameObject;
        GameObject card = Ui("WorkCard", container, 0, 0, 0, 0);
        Label("WorkCardTitle", card, 0, 460, "_workCard", TextTransformType.Uppercase);
        GameObject contentObject = Ui("Content", card, 0, 0, 0, 0);
        GameObject detail = Image("AnswerDetailPanel", card, 0, 0, 800, 400).gameObject;
        AnswerDetailPanel detailPanel = Add<AnswerDetailPanel>(detail, "answerText", Label("AnswerDetailVerdict", detail, 0, 100, null),
            "detailText", Label("AnswerDetailText", detail, 0, 0, null));
        // The hide button calls Tablet2DHideAnswer on the detail panel, which starts hidden.
        Button("HideAnswerButton", detail, 0, -150, "_close", detail.AddComponent<Tablet2DHideAnswer>().HideObject);
        detail.SetActive(false);

        List<TabletObject> items = new List<TabletObject>();
        foreach (DeviationType type in Enum.GetValues<DeviationType>())
        {
            // Rows step 50 px down from y 400 in enum order, so the first is at 400, the second at
            // 350 and the tenth at -50.
            GameObject item = Ui(type + ".Item", contentObject, 0, 400 - 50 * items.Count, 1000, 50);
            TabletOption2D option = item.AddComponent<TabletOption2D>();
            // OK and not OK call the row's TabletOption2D directly, and the row's TabletObject
            // gets both buttons as well.
            Button ok = Button(type + ".Ok", item, 200, 0, "_ok", option.SetOk);
            Button notOk = Button(type + ".NotOk", item, 400, 0, "_notOk", option.SetNotOk);
            GameObject answer = Ui(type + ".AnswerPanel", item, -200, 0);
            Button show = Button(type + ".ShowAnswer", answer, 100, 0, "_showAnswer");
            // The row reads the same DeviationSO from checks as the fault it answers, and every
            // row shares the one answer detail panel.
            TabletObject tabletItem = Add<TabletObject>(item, "deviationSO", checks[type], "titleText", Label(type + ".Title", item, -400, 0, null),
                "checkMark", Image(type + ".CheckMark", item, 200, 0, 40, 40).transform, "buttonOk", ok.transform, "buttonNotOk", notOk.transform,
                "okButton", ok, "notOkButton", notOk, "answerPanel", answer, "answerText", Label(type + ".AnswerText", answer, -100, 0, null),
                "showAnswerButton", show.gameObject, "greenColor", Green, "answerDetailPanel", detailPanel);
            show.onClick.AddListener(tabletItem.ShowAnswerDetailPanel);
            answer.SetActive(false);
            items.Add(tabletItem);
        }

        GameObject done = Ui("DonePanel", card, 0, -400, 0, 0);
        GameObject back = Ui("BackToMenuPanel", card, 0, -400, 0, 0);
        Button close = Button("TabletCloseButton", container, 560, 460, "_close");
        // The empty suffix gives the dialogue plain UI buttons. It is built before the tablet
        // exists, so its tablet field is only set after Add<Tablet2D>.
        GameObject dialogue = DialogueCanvas("", container, out TabletDialogue tabletDialogue);
        Tablet2D tablet = Add<Tablet2D>(tabletObject, "uiContainer", container.transform,
            "doneButton", Button("DoneButton", done, 0, 0, "_done"), "continueButton", Button("NextButton", back, 0, 0, "_next"),
            "workCardCanvas", card, "dialogueCanvas", dialogue, "tabletObjects", items, "doneButtonPanel", done, "backToMenuPanel", back,
            "verticalScrollBar", Ui("Scrollbar", card, 580, 0, 20, 900).AddComponent<Scrollbar>(), "summaryPanel", detailPanel);
        Set(tabletDialogue, "tablet", tablet);
        // The done and back panels share one spot; only the done panel starts visible.
        back.SetActive(false);
        close.onClick.AddListener(() => tablet.IsVisible = false);
        // The work card button opens the tablet from the top-left of the screen, and the close
        // button inside it hides it again.
        Button("TabletButton", ui, -860, 490, "_workCard", () => tablet.IsVisible = true);
        return tablet;
    }

    /// <summary>The hidden dialogue with the supervisor; in 2D its buttons are UI buttons calling the VR buttons' Select</summary>
    static GameObject DialogueCanvas(string suffix, GameObject parent, out TabletDialogue tabletDialogue)
    {
        GameObject dialogue = Ui("Dialogue" + suffix, parent, 0, 0, 0, 0);
        Label("DialogueIntro" + suffix, dialogue, 0, 300, "_dialogueIntro");
        // Message and reply start hidden and are handed to TabletDialogue.
        Text message = Label("DialogueMessage" + suffix, dialogue, 0, 100, null), reply = Label("DialogueReply" + suffix, dialogue, 0, -100, null);
        message.gameObject.SetActive(false);
        reply.gameObject.SetActive(false);
        tabletDialogue = Add<TabletDialogue>(dialogue, "messageText", message, "replyText", reply);
        // An empty suffix means the 2D tablet; any other suffix builds VR buttons, sized for the
        // tablet.
        if (suffix == "")
        {
            Button send = Button("SendMessageButton", dialogue, -200, -400, "_sendMessage");
            send.onClick.AddListener(Add<TabletDialogueSendMessage>(send.gameObject, "tabletDialogue", tabletDialogue).Select);
            Button finish = Button("DialogueDoneButton", dialogue, 200, -400, "_done");
            finish.onClick.AddListener(finish.gameObject.AddComponent<TabletDialogueDone>().Select);
        }
        else
        {
            // The two VR buttons sit 4 units either side of centre and 8 below; only the send
            // button is given the dialogue.
            Sized(VRButton<TabletDialogueSendMessage>("SendMessage" + suffix, dialogue, -4, -8, 0, "_sendMessage", "tabletDialogue", tabletDialogue));
            Sized(VRButton<TabletDialogueDone>("DialogueDone" + suffix, dialogue, 4, -8, 0, "_done"));
        }
        dialogue.SetActive(false);
        return dialogue;
    }

    /// <summary>
    /// Builds the VR rig and everything around it: locomotion, teleport buttons into and out of the
    /// cab, the VR tablet, the game info and continue panels, the in-game menu and the controller
    /// labels. It returns the rig's head.
    /// </summary>
    static GameObject BuildVR(GameObject root, GameObject controls)
    {
        // VRControls sits on the managers' object, active in both modes: the Hatch reads it in 2D too
        GameObject player = MainMenuScene.VRRig(root, controls);
        // The rig starts at (-10, 0, -1.5) beside the worker, turned 180 degrees to face -Z.
        player.transform.localPosition = new Vector3(-10, 0, -1.5f);
        player.transform.rotation = Quaternion.Euler(0, 180, 0);
        GameObject head = Named("Head");
        head.AddComponent<OVRScreenFade>();
        // A 0.3 m trigger box on the head; VisionBlock fades the view to black.
        Add<BoxCollider>(head, "size", new Vector3(0.3f, 0.3f, 0.3f), "isTrigger", true);
        Add<VisionBlock>(head, "fadeColor", Color.black);
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        GameObject pointer = Go("TeleportPointer", root);
        Go("TeleportPointerMesh", pointer).AddComponent<MeshRenderer>();
        Go("TeleportLine", root).AddComponent<TeleportLine>();
        Add<Locomotion>(player, "vrCamera", head.GetComponent<Camera>(), "_teleportPointer", pointer);
        player.AddComponent<SnapTurn>();

        GameObject colliders = Named("TruckColliders");
        // the rig stands on its target: the cab floor, where the 2D player stands inside
        Transform cabFloor = Go("CabFloorVR", root, -0.8f, 1.5f, 2).transform;
        // Going inside uses CabFloorVR rather than DriverSeat, and only this button locks
        // movement. Both buttons share the truck's colliders and the outside door.
        VRButton<TeleportTruck>("TeleportInsideVR", root, -1.6f, 1.5f, 2, "_teleportInside", "transformInside", cabFloor,
            "transformOutside", Named("DoorOutside").transform, "type", TeleportTruck.buttonType.inside, "lockMovement", true, "colliders", colliders);
        VRButton<TeleportTruck>("TeleportOutsideVR", root, -1.2f, 2.8f, 2.5f, "_teleportOutside", "transformInside", Named("DriverSeat").transform,
            "transformOutside", Named("DoorOutside").transform, "type", TeleportTruck.buttonType.outside, "colliders", colliders);

        TabletVR(root);

        GameObject gameInfo = Go("GameInfoVR", root, -10, 1.6f, -3.5f);
        Label("GameInfoText", gameInfo, 0, 0.2f, "_gameInfo");
        GameObject continueCanvas = Go("ContinueCanvasVR", root, -10, 1.6f, -3.5f);
        // The same spot and facing as the 2D player: x -7, turned 90 degrees towards the truck.
        // FinishInspectVR gets it as startingPos.
        Transform start = Go("TruckStartVR", root, -7, 0, 0).transform;
        start.rotation = Quaternion.Euler(0, 90, 0);
        VRButton<FinishInspectVR>("FinishInspectVR", continueCanvas, 0, 0, 0, "_continue", "startingPos", start);
        continueCanvas.AddComponent<AudioSource>();
        // Continue starts hidden. The game info close button receives both panels, and the two
        // share one spot in front of the worker.
        continueCanvas.SetActive(false);
        VRButton<GameInfoVR_Close>("GameInfoCloseVR", gameInfo, 0, -0.2f, 0, "_close", "gameInfoCanvas", gameInfo, "continueCanvas", continueCanvas);

        GameObject menu = Go("IngameMenuVR", root, -10, 1.5f, -3.5f);
        menu.AddComponent<AudioSource>();
        GameObject container = Go("IngameMenuContainerVR", menu);
        Add<IngameVR>(menu, "menuContainer", container, "hmd", head);
        VRButton<IngameVR_Close>("MenuCloseVR", container, 0, 0.4f, 0, "_close");
        VRButton<IngameVR_Flip>("FlipHandsVR", container, 0, 0.25f, 0, "_flipHands");
        VRButton<ChangeMovementType>("ChangeMovementVR", container, 0, 0.1f, 0, "_changeMovement");
        // No text key; the label is given to the button as buttonText instead.
        VRButton<InGameVR_NamePanels>("NamePanelsVR", container, 0, -0.05f, 0, null, "buttonText", Label("NamePanelsVRLabel", container, 0, -0.05f, null));
        VRButton<IngameVR_Menu>("ReturnToMenuVR", container, 0, -0.2f, 0, "_returnToMenu");
        VRButton<IngameVR_Restart>("RestartVR", container, 0, -0.35f, 0, "_restart");
        // Menu buttons are stacked 0.15 m apart from 0.4 down to -0.35, and the container starts
        // hidden.
        container.SetActive(false);

        // A flat list of name/value pairs for VRControlsInfo: the game info panel, then each
        // side's panel transform followed by one label per control name.
        List<object> info = new List<object> { "GameInfoVR", gameInfo };
        foreach (var (panelName, field, texts) in new[] {
            ("LeftInfo", "infoLeft", "triggerSecondary joystickSecondary grip gripLine triggerPrimaryAlt joystickPrimaryAlt"),
            ("RightInfo", "infoRight", "triggerPrimary joystickPrimary triggerSecondaryAlt joystickSecondaryAlt gripAlt gripLineAlt") })
        {
            GameObject panel = Go(panelName, root);
            info.AddRange(new object[] { field, panel.transform });
            foreach (string text in texts.Split(' '))
            {
                // gripLine is tested before grip because it begins with grip. For example,
                // gripLineAlt gets no key, gripAlt gets _controlsGrip, triggerPrimary gets
                // _controlsTrigger and joystickSecondary gets _controlsStick.
                string key = text.StartsWith("gripLine") ? null : text.StartsWith("grip") ? "_controlsGrip"
                    : text.StartsWith("trigger") ? "_controlsTrigger" : "_controlsStick";
                info.AddRange(new object[] { text, Label(text, panel, 0, 0, key).gameObject });
            }
        }
        Add<VRControlsInfo>(Go("ControlsInfoVR", root), info.ToArray());
        return head;
    }

    /// <summary>
    /// Builds the world-space VR tablet under root: one row per DeviationType with VR OK, not OK
    /// and show answer buttons, a summary panel, done and continue buttons, and the VR dialogue.
    /// All of it is set on TabletVR in one step at the end.
    /// </summary>
    static void TabletVR(GameObject root)
    {
        GameObject tabletObject = Go("TabletVR", root);
        // At 0.01 scale, one unit inside the tablet is 1 cm, which is what Sized and the row
        // layout below are measured in.
        tabletObject.transform.localScale = Vector3.one * 0.01f;
        tabletObject.AddComponent<AudioSource>();
        GameObject card = Go("WorkCardVR", tabletObject);
        GameObject contentObject = Ui("ContentVR", card, 0, 0, 0, 0);
        GameObject summary = Go("SummaryPanelVR", card, 0, 0, -1);
        AnswerDetailPanel summaryPanel = Add<AnswerDetailPanel>(summary, "answerText", Label("SummaryVerdictVR", summary, 0, 3, null),
            "detailText", Label("SummaryTextVR", summary, 0, 0, null));
        Sized(VRButton<TabletClosePanel>("SummaryCloseVR", summary, 0, -4, -0.5f, "_close", "panel", summary));
        summary.SetActive(false);

        TabletVR tablet = tabletObject.AddComponent<TabletVR>();
        List<TabletObject> items = new List<TabletObject>();
        foreach (DeviationType type in Enum.GetValues<DeviationType>())
        {
            // Rows step 6 units down from 6 in enum order: the first at 6, the second at 0, the
            // third at -6.
            GameObject item = Ui(type + ".ItemVR", contentObject, 0, 6 - 6 * items.Count, 20, 5);
            TabletObject tabletItem = item.AddComponent<TabletObject>();
            // buttonType 0 marks OK and 1 marks not OK; both get the tablet object and their row.
            TabletOption ok = Sized(VRButton<TabletOption>(type + ".OkVR", item, 4, 0, 0, "_ok", "tablet", tabletObject, "buttonType", 0, "tabletObject", tabletItem));
            TabletOption notOk = Sized(VRButton<TabletOption>(type + ".NotOkVR", item, 8, 0, 0, "_notOk", "tablet", tabletObject, "buttonType", 1, "tabletObject", tabletItem));
            GameObject answer = Go(type + ".AnswerPanelVR", item);
            TabletAnswer show = Sized(VRButton<TabletAnswer>(type + ".ShowAnswerVR", answer, -4, 0, 0, "_showAnswer", "tablet", tablet, "tabletObject", tabletItem));
            // The TabletObject was added before the buttons that needed it, so its fields are set
            // here. The VR buttons get a RectTransform so they can fill the row's button slots.
            Set(tabletItem, "deviationSO", checks[type], "titleText", Label(type + ".TitleVR", item, -8, 0, null),
                "checkMark", Image(type + ".CheckMarkVR", item, 4, 0, 1, 1).transform, "buttonOk", ok.gameObject.AddComponent<RectTransform>(),
                "buttonNotOk", notOk.gameObject.AddComponent<RectTransform>(), "answerPanel", answer,
                "answerText", Label(type + ".AnswerTextVR", answer, -8, 0, null), "showAnswerButton", show.gameObject, "greenColor", Green);
            answer.SetActive(false);
            items.Add(tabletItem);
        }
        // Done and back share the spot 14 units down; back starts hidden until the continue step.
        GameObject done = Go("DonePanelVR", card, 0, -14, 0);
        Sized(VRButton<TabletDone>("DoneButtonVR", done, 0, 0, 0, "_done", "tablet", tablet));
        GameObject back = Go("BackToMenuPanelVR", card, 0, -14, 0);
        // The VR suffix gives the dialogue VR buttons. Its tablet is set straight after, because
        // TabletVR already exists.
        GameObject dialogue = DialogueCanvas("VR", tabletObject, out TabletDialogue tabletDialogue);
        Set(tabletDialogue, "tablet", tablet);
        Sized(VRButton<TabletContinue>("ContinueButtonVR", back, 0, 0, 0, "_continue", "dialogueCanvas", dialogue, "tabletCanvas", card));
        back.SetActive(false);
        Set(tablet, "contentTransform", contentObject.transform, "workCardCanvas", card, "dialogueCanvas", dialogue, "tabletObjects", items,
            "doneButtonPanel", done, "backToMenuPanel", back, "verticalScrollBar", Ui("ScrollbarVR", card, 11, 0, 1, 30).AddComponent<Scrollbar>(),
            "summaryPanel", summaryPanel);
    }

    /// <summary>A VR button on the tablet, sized in the tablet's centimetres</summary>
    static T Sized<T>(T button) where T : Component
    {
        // 3 by 2 by 0.5 units, which the tablet's 0.01 scale makes a 3 by 2 cm target.
        button.GetComponent<BoxCollider>().size = new Vector3(3, 2, 0.5f);
        return button;
    }

    /// <summary>Two hint buttons with their panels; in VR the pointers select them, in 2D they are clicked</summary>
    static void Hints(Camera camera2D, Camera cameraVR)
    {
        GameObject hints = Go("Hints");
        foreach (var (name, key, z) in new[] { ("Tablet", "_hintTablet", -0.5f), ("Movement", "_hintMovement", 0.5f) })
        {
            GameObject button = Go("Hint" + name + "Button", hints, -1.6f, 1.6f, z);
            button.transform.rotation = Quaternion.Euler(0, 90, 0); // facing the player at the truck start, as the panel will
            button.layer = UILayer;
            Add<BoxCollider>(button, "size", new Vector3(0.1f, 0.1f, 0.1f));
            // The panel is 400 by 300 UI units, and its collider matches that size so pointers can
            // hit it.
            GameObject canvasObject = Ui("HintPanel" + name, hints, 0, 0, 400, 300);
            GameObject panel = Ui("HintPanel" + name + "Content", canvasObject, 0, 0, 400, 300);
            panel.layer = UILayer;
            Add<BoxCollider>(panel, "size", new Vector3(400, 300, 10));
            Text text = Label("HintPanel" + name + "Text", panel, 0, 0, key);
            Add<HintPanel>(canvasObject, "_panel", panel, "_button", button, "_contentTransform", text.transform,
                "_canvas", canvasObject.AddComponent<Canvas>(), "_vrCam", cameraVR, "_2dCam", camera2D);
            Add<HintButton>(button, "_panel", panel);
            // A UI Button calls the same Select used by the pointers, so a 2D click and a VR
            // selection do the same thing.
            button.AddComponent<Button>().onClick.AddListener(button.GetComponent<HintButton>().Select);
            // The hide control sits at (150, 100), inside the panel's top-right corner, since the
            // panel's half sizes are 200 and 150.
            GameObject hide = Go("Hint" + name + "Hide", panel, 150, 100, 0);
            hide.layer = UILayer;
            Add<BoxCollider>(hide, "size", new Vector3(40, 40, 10));
            Add<HintPanelHide>(hide, "panel", panel);
            hide.AddComponent<Button>().onClick.AddListener(hide.GetComponent<HintPanelHide>().Select);
        }
    }
}
