/*
 * Drives the flat-screen truck scene through script commands and checks the player's sticks,
 * crouch, camera focus, truck power, blinkers, hatch, teleport panel, in-game menu, zoom canvas
 * and the worker's start height. Each test first sets up the scene with AtTruck, ToTruck or
 * ToTruckWith. It then acts with Run, Drag, Tap and Press from the statically imported Game, and
 * reads objects by name through Find, Get, Active and Text. Frames are stepped explicitly, so each
 * asserted value depends on how many frames the step before it ran. The static properties are
 * expression-bodied and look their object up again on every read, so no reference is held across a
 * scene change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class TruckTests
{
    static Transform Player => Find("Player").transform;
    static Transform PlayerCamera => Find("PlayerCamera").transform;
    static LightSystem Lights => Get<LightSystem>("LightSystem");

    /// <summary>
    /// Poses the player at (-4, 0, 1), where the teleport panel appears, lets two frames pass,
    /// clicks TeleportInButton and waits 60 frames. The tests that call it expect the player to be
    /// inside the truck afterwards.
    /// </summary>
    static void Inside()
    {
        Run("pose Player -4 0 1", "frames 2", "click TeleportInButton", "frames 60");
    }

    [Fact]
    public void TheJoysticksWalkAndLook()
    {
        AtTruck();
        Assert.DoesNotContain("Exception", Output("frames 10"));
        // A vertical drag on the left side walks the player: starting from the truck spawn, x must
        // end between -5.5 and -5 while z stays 0.
        Drag(300, 300, 300, 400, 30);
        Assert.InRange(Player.position.x, -5.5f, -5);
        Assert.Equal(0, Player.position.z, 3);
        // A horizontal drag on the right side turns the player, and the heading must land between
        // 105 and 115 degrees.
        Drag(1620, 300, 1720, 300, 10);
        Assert.InRange(Player.eulerAngles.y, 105, 115);
        // A long downward look drag must leave the camera's local pitch at exactly 270, not
        // anywhere past it.
        Drag(1620, 300, 1620, 400, 120);
        Assert.Equal(270, PlayerCamera.localEulerAngles.x, 1);

        // Finger 1 stays down on the look side while the tablet opens; neither walking nor turning
        // may change the player while the tablet is open.
        Run("touch 1 Began 1620 300", "frames 1", "click TabletButton", "frames 1");
        Vector3 before = Player.position;
        float heading = Player.eulerAngles.y;
        Drag(300, 300, 300, 400, 10);
        Drag(1620, 300, 1720, 300, 10);
        Assert.Equal(before, Player.position);
        Assert.Equal(heading, Player.eulerAngles.y);
        // Lifting that finger while the tablet is still open and then closing it must not log an
        // exception. Afterwards walking works again, and the heading is still the one captured
        // before the frozen look drag.
        Assert.DoesNotContain("Exception", Output("touch 1 Ended 1620 300", "frames 2", "click TabletCloseButton", "frames 1"));
        Drag(300, 300, 300, 400, 10);
        Assert.NotEqual(before, Player.position);
        Assert.Equal(heading, Player.eulerAngles.y);
        // A touch that begins while the in-game menu is open must not be claimed by the move
        // stick, whose fingerId stays -1.
        Run("click MenuButton", "touch 0 Began 300 300", "frames 1");
        Assert.Equal(-1, Get<Joystick>("MoveJoystick").fingerId);
        Run("touch 0 Ended 300 300", "click MenuCloseButton", "frames 1");

        // Inside the truck the move stick is ignored, but the look stick still turns the player,
        // to between 15 and 25 degrees.
        Inside();
        before = Player.position;
        Drag(300, 300, 300, 400, 10);
        Drag(1620, 300, 1720, 300, 10);
        Assert.Equal(before, Player.position);
        Assert.InRange(Player.eulerAngles.y, 15, 25);

        // each stick follows its own finger, whatever the finger's place in the list; a fall keeps its speed
        Run("click TeleportOutButton", "frames 1");
        Rigidbody body = Get<Rigidbody>("Player");
        // The body is given a downward speed of 1 before the stick touches, so the later y check
        // shows that ten frames of steering left it at -1.
        body.velocity = Vector3.down;
        heading = Player.eulerAngles.y;
        Run("touch 1 Began 1620 300", "touch 2 Began 300 300", "frames 1", "touch 1 Moved 1720 300", "touch 2 Moved 300 400", "frames 10");
        Assert.InRange(Player.eulerAngles.y - heading, 15, 25);
        Assert.Equal(-1, body.velocity.y, 3);
    }

    [Fact]
    public void CrouchLowersTheCameraAndColliderUnlessFocused()
    {
        AtTruck();
        CapsuleCollider body = Get<CapsuleCollider>("Player");
        // The first crouch click brings camera and collider to 1.25 within 60 frames, and the
        // second returns both to 1.85.
        Run("click CrouchButton", "frames 60");
        Assert.Equal(1.25f, PlayerCamera.localPosition.y, 2);
        Assert.Equal(1.25f, body.height);
        Run("click CrouchButton", "frames 60");
        Assert.Equal(1.85f, PlayerCamera.localPosition.y, 2);
        Assert.Equal(1.85f, body.height);
        // While CameraFocus reports focus, the crouch click does not change the collider. It is
        // applied within one frame once focus ends, giving 1.25.
        Get<CameraFocus>("CameraFocus").IsFocused = true;
        Run("click CrouchButton", "frames 60");
        Assert.Equal(1.85f, body.height);
        Get<CameraFocus>("CameraFocus").IsFocused = false;
        Run("frames 1");
        Assert.Equal(1.25f, body.height);
        // Inside the truck the camera sits at 1.4 and the collider centre at 0.7, whatever the
        // crouch state carried in from outside.
        Inside();
        Assert.Equal(1.4f, PlayerCamera.localPosition.y, 2);
        Assert.Equal(0.7f, body.center.y, 3);
    }

    [Fact]
    public void AFocusButtonTakesAndLetsGoOfTheCamera()
    {
        AtTruck();
        // The dashboard highlight is hidden outside the truck and shown inside it.
        Assert.False(Active("DashboardHighlight"));
        Inside();
        Assert.True(Active("DashboardHighlight"));
        // After 200 frames of focusing, the camera must be within 1 unit of (-0.8, 2.6, 2.6) and
        // face along +z, and the highlight must be hidden.
        Tap("DashboardFocus");
        Run("frames 200");
        Assert.True(Get<CameraFocus>("CameraFocus").IsFocused);
        Assert.False(Active("DashboardHighlight"));
        Assert.Equal(0, Vector3.Distance(new Vector3(-0.8f, 2.6f, 2.6f), PlayerCamera.position), 1);
        Assert.Equal(0, Vector3.Distance(Vector3.forward, PlayerCamera.forward), 1);
        // A second tap releases focus at once, a third takes it again, and a new touch on the look
        // side also releases it.
        Tap("DashboardFocus");
        Assert.False(Get<CameraFocus>("CameraFocus").IsFocused);
        Tap("DashboardFocus");
        Assert.True(Get<CameraFocus>("CameraFocus").IsFocused);
        Run("touch 0 Began 1620 300", "frames 1");
        Assert.False(Get<CameraFocus>("CameraFocus").IsFocused);
    }

    [Fact]
    public void PowerLightsTheTruckButNotABrokenHeadlight()
    {
        ToTruckWith();
        Run("click ContinueButton");
        Inside();
        // Renderer.material returns this renderer's own instance, so the same reference shows the
        // colour change made by the later tap.
        Material button = Get<MeshRenderer>("PowerButton").material;
        Assert.Equal(GameManager.Instance.Button3DOffMaterial, button.color);
        Tap("PowerButton");
        Assert.True(Lights.PowerOn);
        Assert.Equal(GameManager.Instance.Button3DOnMaterial, button.color);
        Run("frames 120");
        Assert.Equal(1, Get<MeshRenderer>("HeadlightLens").material.GetInt("_isLit"));
        Assert.True(Active("HeadlightBeams"));
        Assert.InRange(Find("GaugePointer").transform.localEulerAngles.z, 270, 359);
        float temperature = Find("TemperaturePointer").transform.localEulerAngles.z;
        // The temperature needle depends on IsWarm: a warm truck puts it between 270 and 359, a
        // cold one leaves it at exactly 0.
        Assert.True(Get<VehicleTemperature>("VehicleTemperature").IsWarm ? temperature > 270 && temperature < 359 : temperature == 0);
        Assert.False(Active("WorkLights"));
        Tap("WorkLightsButton");
        Run("frames 1");
        Assert.True(Active("WorkLights"));
        // Power off from the UI button must also turn off the work lights and the headlight beams.
        Run("click PowerUIButton", "frames 1");
        Assert.False(Lights.PowerOn);
        Assert.False(Active("WorkLights"));
        Assert.False(Active("HeadlightBeams"));

        // With the tablet open, tapping the 3D power button must leave the power off.
        Run("click TabletButton", "frames 30");
        Tap("PowerButton");
        Assert.False(Lights.PowerOn);
    }

    [Fact]
    public void AHeadlightBrokenByItsFaultStaysDark()
    {
        // Loaded with the HeadlightFault deviation, powering on must leave the beams hidden and
        // the lens _isLit at 0.
        ToTruckWith("HeadlightFault");
        Run("click ContinueButton", "click PowerUIButton", "frames 2");
        Assert.False(Active("HeadlightBeams"));
        Assert.Equal(0, Get<MeshRenderer>("HeadlightLens").material.GetInt("_isLit"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheBlinkersBlinkTheChosenSide(bool broken)
    {
        // The broken case loads the Blinkers deviation, and the private deviation field decides
        // which side stays dark.
        if (broken) ToTruckWith("Blinkers");
        else ToTruckWith();
        Run("click ContinueButton", "click BlinkerUIButton", "frames 60");
        Assert.False(Active("BlinkerLeft") || Active("BlinkerRight"));
        Run("click PowerUIButton", "frames 1");
        Assert.True(Get<AudioSource>("Blinkers").isPlaying);
        // The left lamp is the dark one only when deviation prints as left; in the broken case any
        // other value makes the right lamp dark.
        bool leftDark = broken && Field<object>(Get<Blinkers>("Blinkers"), "deviation").ToString() == "left";
        foreach (string side in new[] { "BlinkerLeft", "BlinkerRight" })
        {
            // Example: broken with leftDark false gives dark for BlinkerRight only, since (false)
            // == false. When broken is false, no side is dark.
            bool dark = broken && (side == "BlinkerLeft") == leftDark;
            int changes = 0;
            bool was = Active(side);
            // Counts visibility changes over 125 frames. A working lamp must toggle at least four
            // times, and a dark lamp must never toggle.
            for (int i = 0; i < 125; i++)
            {
                Run("frames 1");
                if (Active(side) != was) changes++;
                was = Active(side);
            }
            Assert.True(dark ? changes == 0 : changes >= 4);
            // One click per side inside the loop; after the two clicks and one frame, Blinking
            // must be 0.
            Run("click BlinkerUIButton");
        }
        Run("frames 1");
        Assert.Equal(0, Get<Blinkers>("Blinkers").Blinking);
        // Choosing a side again and then cutting power must leave both lamps hidden.
        Run("click BlinkerUIButton", "frames 10", "click PowerUIButton", "frames 1");
        Assert.False(Active("BlinkerLeft") || Active("BlinkerRight"));
    }

    [Fact]
    public void ATapOpensAndClosesTheHatch()
    {
        AtTruck();
        // Each tap starts a 100-frame swing, to 280 degrees on z and then back to 0.
        Tap("Hatch");
        Run("frames 100");
        Assert.Equal(280, Find("Hatch").transform.eulerAngles.z, 1);
        Tap("Hatch");
        Run("frames 100");
        Assert.Equal(0, Find("Hatch").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void TheTeleportPanelTakesThePlayerIntoAndOutOfTheTruck()
    {
        ToTruck();
        // The panel stays hidden at (-4, 0, 1) until ContinueButton is clicked, and it hides again
        // once the player is posed away at (-9, 0, 0).
        Run("pose Player -4 0 1", "frames 1");
        Assert.False(Active("TeleportPanelContent"));
        Run("click ContinueButton", "frames 2");
        Assert.True(Active("TeleportPanelContent"));
        // Teleporting in places the player at (-0.8, 1.5, 2) facing 0, turns CanMove off and marks
        // Crouch as inside. Teleporting out places the player at (-2.5, 0, 2) facing 90 and
        // reverses both flags.
        Run("click TeleportInButton", "frames 1");
        Assert.Equal(new Vector3(-0.8f, 1.5f, 2), Player.position);
        Assert.Equal(0, Player.eulerAngles.y, 3);
        Assert.False(Get<JoystickMovement>("Player").CanMove);
        Assert.True(Get<Crouch>("Player").IsInside);
        Run("click TeleportOutButton", "frames 1");
        Assert.Equal(new Vector3(-2.5f, 0, 2), Player.position);
        Assert.Equal(90, Player.eulerAngles.y, 3);
        Assert.True(Get<JoystickMovement>("Player").CanMove);
        Assert.False(Get<Crouch>("Player").IsInside);
        Run("pose Player -9 0 0", "frames 1");
        Assert.False(Active("TeleportPanelContent"));
    }

    [Fact]
    public void TheInGameMenuSlidesReturnsRestartsAndShowsNames()
    {
        AtTruck();
        RectTransform container = Get<RectTransform>("MenuContainer");
        // The menu container rests at -920, slides to 0 within 60 frames of opening, and returns
        // to -920 after closing.
        Assert.Equal(-920, container.anchoredPosition.y, 1);
        Run("click MenuButton", "frames 60");
        Assert.Equal(0, container.anchoredPosition.y, 1);
        // Each click toggles the name panel mirror and swaps the button label between the two
        // Finnish texts.
        Run("click NamePanelsButton");
        Assert.True(Active("NamePanelMirror"));
        Assert.Equal("Piilota nimet", Text("NamePanelsButtonLabel"));
        Run("click NamePanelsButton");
        Assert.False(Active("NamePanelMirror"));
        Assert.Equal("Näytä nimet", Text("NamePanelsButtonLabel"));
        Run("click MenuCloseButton", "frames 60");
        Assert.Equal(-920, container.anchoredPosition.y, 1);

        // Restart reloads HaulTruck with the inspection view shown. ReturnToMenu shows the loading
        // screen and hides the menu at once, and MainMenu is active within ten frames.
        Run("click MenuButton", "click RestartButton", "frames 1");
        Assert.Equal("HaulTruck", SceneManager.GetActiveScene().name);
        Assert.True(Active("InspectView"));
        Run("click ContinueButton", "click MenuButton", "click ReturnToMenuButton");
        Assert.True(Active("MenuLoadingScreen"));
        Assert.False(Active("IngameMenu"));
        Run("frames 10");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheZoomCanvasTurnsTheCameraToIt()
    {
        AtTruck();
        Press("ZoomCanvas");
        Camera camera = Get<Camera>("PlayerCamera");
        // Pressing the canvas narrows the field of view to 40 and turns the camera to face the
        // canvas centre to within 0.001.
        Assert.Equal(40, camera.fieldOfView);
        Vector3 toCanvas = (Find("ZoomCanvas").transform.position - camera.transform.position).normalized;
        Assert.Equal(0, Vector3.Distance(toCanvas, camera.transform.forward), 3);
    }

    [Fact]
    public void TheWorkerStandsLowerAtStart()
    {
        ToTruck();
        // The worker character starts with its position at y 0.
        Assert.Equal(0, Find("Character").transform.position.y, 3);
    }
}
