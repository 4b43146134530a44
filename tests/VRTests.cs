/*
 * Drives the VR side of the game by setting controller axes and buttons with vr commands, posing
 * or aiming tracked objects with pose and aim, and stepping frames. It then checks VRControls, the
 * laser pointer, the VR main menu and the equipment-check tablet. It also covers teleport and
 * smooth locomotion, snap turning, the truck teleport buttons, the hatch, the in-game menu,
 * controller help, hint panels and the view fade near colliders. Fade reads OVRScreenFade's
 * current alpha, where 1 is fully faded. Several tests use it to time when a teleport happens. The
 * last hint test also loads the flat truck scene to compare how the same canvas renders there.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class VRTests
{
    static Transform PlayerVR => Find("PlayerVR").transform;
    static float Fade => Get<OVRScreenFade>("Head").currentAlpha;

    /// <summary>In VR, past the game info and the equipment check, at the truck</summary>
    static void AtTruckVR()
    {
        // The 60 frames cover the fade and the move that FinishInspectVR starts; the
        // equipment-check test shows that move arriving at (-7, 0, 0) by frame 40 and the fade
        // clear by frame 70.
        ToTruck(true);
        Select("GameInfoCloseVR");
        Select("FinishInspectVR");
        Run("frames 60");
    }

    [Fact]
    public void VRControlsReadsTheHandsAndSwapsThemWhenFlipped()
    {
        Start(true);
        // Until flipped, the right controller is primary and the left secondary. The right grip of
        // 0.1 is set here but read only after the flip.
        Run("vr RTouch.PrimaryThumbstick 0.5 1", "vr LTouch.PrimaryThumbstick -1 0", "vr RTouch.PrimaryIndexTrigger 0.3",
            "vr LTouch.PrimaryIndexTrigger 0.7", "vr LTouch.PrimaryHandTrigger 0.9", "vr RTouch.PrimaryHandTrigger 0.1", "vr LTouch.Start 1",
            "pose LeftHand 1 2 3 0 90 0", "frames 1");
        VRControls controls = VRControls.instance;
        Assert.Equal(new Vector2(0.5f, 1), controls.StickPrimary);
        Assert.Equal(new Vector2(-1, 0), controls.StickSecondary);
        Assert.Equal(0.3f, controls.TriggerPrimary);
        Assert.Equal(0.7f, controls.TriggerSecondary);
        Assert.Equal(0.9f, controls.GripSecondary);
        Assert.True(controls.MenuButton);
        Assert.Equal(new Vector3(1, 2, 3), controls.PosSecondary);
        Assert.Equal(90, controls.RotSecondary.eulerAngles.y, 3);
        Assert.Same(Find("RightHand"), controls.primaryController);

        // Flipping swaps the roles. The left stick, trigger and pose now read as primary, the
        // right grip as secondary, and primaryController is LeftHand.
        controls.ControllersFlipped = true;
        Run("frames 1");
        Assert.Equal(new Vector2(-1, 0), controls.StickPrimary);
        Assert.Equal(0.7f, controls.TriggerPrimary);
        Assert.Equal(0.1f, controls.GripSecondary);
        Assert.Equal(new Vector3(1, 2, 3), controls.PosPrimary);
        Assert.Same(Find("LeftHand"), controls.primaryController);
    }

    [Fact]
    public void ThePointerSelectsOncePerTriggerPull()
    {
        Start(true);
        LineRenderer line = Get<LineRenderer>("PrimaryPointer");
        // The pointer line starts at the right hand and ends 0.01 in front of the button along -z.
        Run("aim RightHand VRLanguageButton", "frames 2");
        Assert.Equal(Find("RightHand").transform.position, line.GetPosition(0));
        Assert.Equal(0, Vector3.Distance(Find("VRLanguageButton").transform.position + new Vector3(0, 0, -0.01f), line.GetPosition(1)), 2);
        // A pull to 0.6 opens the container once, and holding it for ten frames must not toggle it
        // back.
        Run("vr RTouch.PrimaryIndexTrigger 0.6", "frames 10");
        Assert.True(Active("VRLanguageContainer"));
        // Dropping to 0.4 and pulling again to 1 counts as a new selection, which closes the
        // container.
        Run("vr RTouch.PrimaryIndexTrigger 0.4", "frames 2", "vr RTouch.PrimaryIndexTrigger 1", "frames 2");
        Assert.False(Active("VRLanguageContainer"));
        // With the hand turned to point at nothing, both ends of the line are parked 100 units
        // below the origin.
        Run("pose RightHand 0 1 0 0 180 0", "frames 2");
        Assert.Equal(Vector3.down * 100, line.GetPosition(0));
        Assert.Equal(Vector3.down * 100, line.GetPosition(1));
    }

    [Fact]
    public void TheVRMainMenuWorks()
    {
        Start(true);
        Select("VRLanguageButton");
        Assert.True(Active("VRLanguageContainer"));
        // Choosing English switches the language and relabels the play button, then closes the
        // language container.
        Select("VREnglishButton");
        Assert.Equal("en", LocalizationManager.Instance.CurrentLanguage);
        Assert.Equal("Haul truck", Text("VRPlayButtonLabel"));
        Assert.False(Active("VRLanguageContainer"));
        Select("VRLanguageButton");
        Select("VRCreditsButton");
        Assert.True(Get<Canvas>("VRCreditsCanvas").enabled);
        Assert.False(Active("VRLanguageContainer"));
        Select("VRCreditsClose");
        Assert.False(Get<Canvas>("VRCreditsCanvas").enabled);
        // The language container is closed at this point, and the Finnish selection must leave the
        // language as en.
        Select("VRFinnishButton");
        Assert.Equal("en", LocalizationManager.Instance.CurrentLanguage);
        Select("VRExitButton");
        Assert.True(Engine.QuitRequested);
        // Start(true) is needed again after the exit request before Play can load HaulTruck.
        Start(true);
        Select("VRPlayButton");
        Assert.Equal("HaulTruck", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheFinishButtonEndsTheVREquipmentCheck()
    {
        ToTruck(true);
        // Only helmet items show during the equipment check, and the truck items, such as
        // headlights, replace them once it is finished.
        Assert.True(Active("Helmet.ItemVR"));
        Assert.False(Active("Headlights.ItemVR"));
        Select("GameInfoCloseVR");
        Assert.False(Active("GameInfoVR"));
        Assert.True(Active("ContinueCanvasVR"));
        Select("FinishInspectVR");
        Assert.False(GameManager.Instance.EquipmentCheck);
        Assert.False(Active("Helmet.ItemVR"));
        Assert.True(Active("Headlights.ItemVR"));
        Assert.True(Get<AudioSource>("ContinueCanvasVR").isPlaying && Get<AudioSource>("PlayerVR").isPlaying);
        // At frame 20 the view is fully faded with the player still at (-10, 0, -1.5). By frame 40
        // it stands at (-7, 0, 0) facing 90, and by frame 70 the fade is clear.
        Run("frames 20");
        Assert.Equal(1, Fade);
        Assert.Equal(new Vector3(-10, 0, -1.5f), PlayerVR.position);
        Run("frames 20");
        Assert.Equal(new Vector3(-7, 0, 0), PlayerVR.position);
        Assert.Equal(90, PlayerVR.eulerAngles.y, 3);
        Run("frames 30");
        Assert.Equal(0, Fade);
    }

    [Fact]
    public void TheVRTabletFollowsTheGripAndMarksOnlyItemsInItsBand()
    {
        AtTruckVR();
        Transform tablet = Find("TabletVR").transform;
        // The tablet rests 100 units below the origin until the left grip holds it. It then sits
        // at the left hand tilted 45 degrees, and the left hand model hides.
        Assert.Equal(Vector3.down * 100, tablet.position);
        Run("pose LeftHand -7 1.2 0.5 0 90 0", "vr LTouch.PrimaryHandTrigger 1", "frames 2", "pose RightHand -7.2 1.4 0.5 0 90 0");
        Assert.Equal(new Vector3(-7, 1.2f, 0.5f), tablet.position);
        Near(new Vector3(45, 90, 0), tablet.eulerAngles);
        Assert.False(Active("LeftHand"));
        TabletObject blinkers = Get<TabletObject>("Blinkers.ItemVR");
        // After NotOk, selecting Ok leaves IsOk false. Once the left stick scrolls the list down
        // and back, the same Ok selection succeeds. Headlights, outside the band, is not marked.
        Select("Blinkers.NotOkVR");
        Select("Blinkers.OkVR");
        Assert.False(blinkers.IsOk);
        Run("vr LTouch.PrimaryThumbstick 0 -0.6", "frames 1", "vr LTouch.PrimaryThumbstick 0 0", "frames 1");
        Select("Blinkers.OkVR");
        Assert.True(blinkers.IsOk);
        Select("Headlights.OkVR");
        Assert.False(Get<TabletObject>("Headlights.ItemVR").IsOk);

        // After Done, the summary panel opens for the first visible item graded Wrong, named by
        // its deviation type, and its verdict must read VÄÄRIN.
        Select("DoneButtonVR");
        Assert.NotEqual(Answer.Empty, blinkers.Answer);
        Assert.True(Active("BackToMenuPanelVR"));
        TabletObject wrong = Get<TabletVR>("TabletVR").TabletObjects.First(o => o.Answer == Answer.Wrong && o.gameObject.activeSelf);
        Select(wrong.DeviationSO.DeviationType + ".ShowAnswerVR");
        Assert.True(Active("SummaryPanelVR"));
        Assert.Equal("VÄÄRIN", Text("SummaryVerdictVR"));
        Select("SummaryCloseVR");
        Assert.False(Active("SummaryPanelVR"));
        Select("ContinueButtonVR");
        Assert.True(Active("DialogueVR"));
        // Sending the message fills the dialogue with the list of found deviations under a fixed
        // Finnish opening.
        Select("SendMessageVR");
        Assert.StartsWith("Löysin tarkastuksessa seuraavat poikkeamat", Text("DialogueMessageVR"));
        // Releasing the grip parks the tablet below the origin and shows the left hand. The grip
        // is then taken again before DialogueDone returns to MainMenu.
        Run("vr LTouch.PrimaryHandTrigger 0", "frames 2");
        Assert.Equal(Vector3.down * 100, tablet.position);
        Assert.True(Active("LeftHand"));
        Run("vr LTouch.PrimaryHandTrigger 1", "frames 2");
        Select("DialogueDoneVR");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheStickAimsATeleportOverWalkableGround()
    {
        AtTruckVR();
        // From x -6.8 with the hand pitched 30 degrees, holding the stick forward lands the
        // pointer between x -6 and -5.5. The line runs from the hand to the pointer, and the mesh
        // marks the spot valid.
        Run("pose RightHand -6.8 1.2 0 30 90 0", "vr RTouch.PrimaryThumbstick 0 1", "frames 40");
        Transform pointer = Find("TeleportPointer").transform;
        Assert.InRange(pointer.position.x, -6, -5.5f);
        Assert.True(Active("TeleportLine"));
        LineRenderer line = Get<LineRenderer>("TeleportLine");
        Near(Find("RightHand").transform.position, line.GetPosition(0));
        Near(pointer.position, line.GetPosition(line.positionCount - 1));
        Assert.Equal(1, Get<MeshRenderer>("TeleportPointerMesh").material.GetInt("_isValidPosition"));
        // Releasing the stick hides the line and pointer and plays the sound. At frame 25 the view
        // is dark with the player still at x -7, and 20 frames later it stands on the pointer.
        Run("vr RTouch.PrimaryThumbstick 0 0", "frames 1");
        Assert.False(Active("TeleportLine") || Active("TeleportPointer"));
        Assert.True(Get<AudioSource>("PlayerVR").isPlaying);
        Run("frames 25");
        Assert.Equal(1, Fade);
        Assert.Equal(-7, PlayerVR.position.x);
        Run("frames 20");
        Near(pointer.position, PlayerVR.position);

        // Aimed along -z from (-7, 0, -8), the spot is marked invalid, and releasing leaves the
        // player where it was.
        Run("pose PlayerVR -7 0 -8", "pose RightHand -7 1.2 -8 10 180 0", "vr RTouch.PrimaryThumbstick 0 1", "frames 40");
        Assert.Equal(0, Get<MeshRenderer>("TeleportPointerMesh").material.GetInt("_isValidPosition"));
        Run("vr RTouch.PrimaryThumbstick 0 0", "frames 60");
        Near(new Vector3(-7, 0, -8), PlayerVR.position);

        // While the left grip is held, the stick draws no teleport line, and releasing does not
        // move the player.
        Run("vr LTouch.PrimaryHandTrigger 1", "frames 1", "vr RTouch.PrimaryThumbstick 0 1", "frames 10");
        Assert.False(Active("TeleportLine"));
        Run("vr RTouch.PrimaryThumbstick 0 0", "vr LTouch.PrimaryHandTrigger 0", "frames 60");
        Near(new Vector3(-7, 0, -8), PlayerVR.position);
    }

    [Fact]
    public void SmoothMovementFollowsTheHead()
    {
        AtTruckVR();
        // Start held for one frame opens the in-game menu, where ChangeMovementVR is found.
        Run("vr Active.Start 1", "frames 1", "vr Active.Start 0", "frames 1");
        Select("ChangeMovementVR");
        Assert.True(Get<Locomotion>("PlayerVR").UsingAlternativeMovement);
        // With the head yawed to 90 and pitched 45, 60 frames of forward left stick move the
        // player from x -7 to about -6 with z unchanged. The right stick pushed forward must draw
        // no teleport line in this mode.
        Run("pose Head -7 1.7 0 45 90 0", "vr LTouch.PrimaryThumbstick 0 1", "vr RTouch.PrimaryThumbstick 0 1", "frames 60", "vr LTouch.PrimaryThumbstick 0 0", "frames 2");
        Assert.InRange(PlayerVR.position.x, -6.05f, -5.95f);
        Assert.Equal(0, PlayerVR.position.z, 2);
        Assert.False(Active("TeleportLine"));
        Select("ChangeMovementVR");
        Assert.False(Get<Locomotion>("PlayerVR").UsingAlternativeMovement);
    }

    [Fact]
    public void AFlickOfTheStickSnapsTheTurn()
    {
        AtTruckVR();
        // A full right push turns 45 degrees once, from 90 to 135, even when held for ten frames.
        Run("vr RTouch.PrimaryThumbstick 1 0", "frames 10");
        Assert.Equal(135, PlayerVR.eulerAngles.y, 3);
        // Centring the stick first lets the left push count, and it turns back to 90.
        Run("vr RTouch.PrimaryThumbstick 0 0", "frames 1", "vr RTouch.PrimaryThumbstick -1 0", "frames 1");
        Assert.Equal(90, PlayerVR.eulerAngles.y, 3);
        // Neither a flick with the left grip held nor a diagonal push of 0.6, 0.6 may turn the
        // player.
        Run("vr RTouch.PrimaryThumbstick 0 0", "vr LTouch.PrimaryHandTrigger 1", "frames 1", "vr RTouch.PrimaryThumbstick 1 0", "frames 1");
        Assert.Equal(90, PlayerVR.eulerAngles.y, 3);
        Run("vr LTouch.PrimaryHandTrigger 0", "vr RTouch.PrimaryThumbstick 0.6 0.6", "frames 2");
        Assert.Equal(90, PlayerVR.eulerAngles.y, 3);
    }

    [Fact]
    public void TheTruckButtonsTeleportInsideLockedAndOutside()
    {
        AtTruckVR();
        // Inside, the player is locked at (-0.8, 1.5, 2) with a kinematic body and the truck
        // colliders off. Outside at DoorOutside, both are restored.
        Select("TeleportInsideVR");
        Run("frames 40");
        Near(new Vector3(-0.8f, 1.5f, 2), PlayerVR.position);
        Assert.True(Get<Locomotion>("PlayerVR").IsLocked);
        Assert.True(Get<Rigidbody>("PlayerVR").isKinematic);
        Assert.False(Active("TruckColliders"));
        Select("TeleportOutsideVR");
        Run("frames 40");
        Near(Find("DoorOutside").transform.position, PlayerVR.position);
        Assert.False(Get<Rigidbody>("PlayerVR").isKinematic);
        Assert.True(Active("TruckColliders"));
    }

    [Fact]
    public void SelectingTheHatchOpensAndClosesIt()
    {
        AtTruckVR();
        // A held trigger opens the hatch once over 100 frames. The trigger is released before the
        // second selection closes it.
        Run("aim RightHand Hatch", "vr RTouch.PrimaryIndexTrigger 1", "frames 100");
        Assert.Equal(280, Find("Hatch").transform.eulerAngles.z, 1);
        Run("vr RTouch.PrimaryIndexTrigger 0", "frames 2");
        Select("Hatch");
        Run("frames 100");
        Assert.Equal(0, Find("Hatch").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void TheInGameVRMenu()
    {
        AtTruckVR();
        Transform head = Find("Head").transform, menu = Find("IngameMenuVR").transform;
        Run("vr Active.Start 1", "frames 2", "vr Active.Start 0", "frames 1");
        Assert.True(Active("IngameMenuContainerVR"));
        // Example: for a level head at y 1.7, the menu lands 2 units ahead at 1.7 + 0 + (1.5 -
        // 1.7) = 1.5.
        Near(head.position + head.forward * 2 + Vector3.up * (1.5f - head.position.y), menu.position);
        Near(new Vector3(0, head.eulerAngles.y, 0), menu.eulerAngles, 0.01f);
        Select("MenuCloseVR");
        Assert.False(Active("IngameMenuContainerVR"));
        // With the head pitched 30 and yawed 200, only the yaw is used, so the menu faces (0, 200,
        // 0).
        Run("pose Head -7 1.7 0 30 200 0", "vr Active.Start 1", "frames 1", "vr Active.Start 0", "frames 1");
        Near(new Vector3(0, 200, 0), menu.eulerAngles, 0.01f);
        Select("MenuCloseVR");
        Run("pose Head -7 1.7 0 0 90 0");

        Run("vr Active.Start 1", "frames 1", "vr Active.Start 0", "frames 1");
        Select("NamePanelsVR");
        Assert.True(Active("NamePanelMirror"));
        Assert.Equal("Piilota nimet", Text("NamePanelsVRLabel"));
        Select("NamePanelsVR");
        Assert.False(Active("NamePanelMirror"));
        Assert.Equal("Näytä nimet", Text("NamePanelsVRLabel"));
        // After the flip, the left hand is the pointer and the right grip holds the tablet, so the
        // selections below pass LeftHand.
        Run("aim RightHand FlipHandsVR", "vr RTouch.PrimaryIndexTrigger 1", "frames 5");
        Assert.True(VRControls.instance.ControllersFlipped);
        Run("vr RTouch.PrimaryIndexTrigger 0", "pose RightHand -7 1.2 0.5 0 90 0", "vr RTouch.PrimaryHandTrigger 1", "frames 2", "pose LeftHand -7.2 1.4 0.5 0 90 0");
        Select("Headlights.OkVR", "LeftHand");
        Assert.True(Get<TabletObject>("Headlights.ItemVR").IsOk);
        Run("vr RTouch.PrimaryHandTrigger 0", "frames 2");
        Select("FlipHandsVR", "LeftHand");
        Assert.False(VRControls.instance.ControllersFlipped);

        // Restart fades to dark within 30 frames and shows the game info 10 frames later.
        // ReturnToMenu still shows HaulTruck at 30 frames and MainMenu at 40.
        Select("RestartVR");
        Run("frames 30");
        Assert.Equal(1, Fade);
        Assert.False(Active("GameInfoVR"));
        Run("frames 10");
        Assert.True(Active("GameInfoVR"));
        Run("vr Active.Start 1", "frames 1", "vr Active.Start 0", "frames 1");
        Select("ReturnToMenuVR");
        Run("frames 30");
        Assert.Equal("HaulTruck", SceneManager.GetActiveScene().name);
        Run("frames 10");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheControllerHelpFollowsTheHandsWhileTheMenuOrInfoShows()
    {
        ToTruck(true);
        // While the game info shows, both help labels are visible, and LeftInfo sits at the left
        // hand's posed position.
        Run("pose LeftHand -9 1 -2 0 30 0", "frames 1");
        Assert.True(Active("LeftInfo") && Active("RightInfo"));
        Near(new Vector3(-9, 1, -2), Find("LeftInfo").transform.position);
        Assert.True(Active("grip") && !Active("gripAlt"));
        // Flipping swaps the grip labels for their Alt versions.
        VRControls.instance.ControllersFlipped = true;
        Run("frames 1");
        Assert.True(!Active("grip") && Active("gripAlt") && Active("triggerPrimaryAlt"));
        // Holding the right grip after the flip hides RightInfo and keeps LeftInfo.
        Run("vr RTouch.PrimaryHandTrigger 1", "frames 2");
        Assert.False(Active("RightInfo"));
        Assert.True(Active("LeftInfo"));
        Run("vr RTouch.PrimaryHandTrigger 0", "frames 1");
        VRControls.instance.ControllersFlipped = false;
        Select("GameInfoCloseVR");
        Assert.False(Active("LeftInfo") || Active("RightInfo"));
    }

    [Fact]
    public void AHintButtonShowsItsPanelAloneAndItScrolls()
    {
        AtTruckVR();
        // Opening a second hint panel hides the first.
        Select("HintTabletButton");
        Assert.True(Active("HintPanelTabletContent"));
        Select("HintMovementButton");
        Assert.False(Active("HintPanelTabletContent"));
        Assert.True(Active("HintPanelMovementContent"));
        Assert.Equal(RenderMode.WorldSpace, Get<Canvas>("HintPanelMovement").renderMode);
        Transform text = Find("HintPanelMovementText").transform;
        // Aiming the left hand at the movement hint and pulling its stick down for two frames
        // scrolls the text to local y 50.
        Run("aim LeftHand HintPanelMovementContent", "vr LTouch.PrimaryThumbstick 0 -1", "frames 2", "vr LTouch.PrimaryThumbstick 0 0");
        Assert.Equal(50, text.localPosition.y, 3);
        Select("HintMovementHide");
        Assert.False(Active("HintPanelMovementContent"));

        // In the flat truck scene the same panel renders as ScreenSpaceCamera and answers clicks
        // in the same way.
        AtTruck();
        Assert.Equal(RenderMode.ScreenSpaceCamera, Get<Canvas>("HintPanelMovement").renderMode);
        Run("click HintTabletButton", "click HintMovementButton");
        Assert.False(Active("HintPanelTabletContent"));
        Assert.True(Active("HintPanelMovementContent"));
        Run("click HintMovementHide");
        Assert.False(Active("HintPanelMovementContent"));
    }

    [Fact]
    public void TheViewFadesTheNearerTheHeadIsToACollider()
    {
        AtTruckVR();
        Material view = Get<MeshRenderer>("Head").material;
        // Moving the head from x -1.6 to -1.55 raises the view's alpha from 0.25 to 0.75 with red
        // at 0. At x -3 the alpha returns to 0.
        Run("pose Head -1.6 1.7 0", "frames 30");
        Assert.Equal(0.25f, view.color.a, 2);
        Run("pose Head -1.55 1.7 0", "frames 30");
        Assert.Equal(0.75f, view.color.a, 2);
        Assert.Equal(0, view.color.r);
        Run("pose Head -3 1.7 0", "frames 30");
        Assert.Equal(0, view.color.a, 2);
    }
}
