/*
 * Builds the main menu scene in code from the helpers of the static Build class. Build makes a
 * localization object, a root for the VR menu and a root for the 2D touch menu, and a SelectType
 * object that is given both roots. Each root is then filled in full. Build2D hands every button
 * and hidden panel of the flat menu to one MainMenu component. BuildVR instead gives each VR
 * button its own behaviour component with just the objects it needs.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The MainMenu scene: the 2D menu on a touch screen, the VR menu with laser pointers
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        Go("LocalizationManager").AddComponent<LocalizationManager>();
        GameObject vr = Go("VRMenu");
        GameObject flat = Go("Menu2D");
        // After the component type and its object, Add takes pairs of a name and a value; here the
        // VR root goes under typeVR and the flat root under type2d.
        Add<SelectType>(Go("SelectType"), "typeVR", vr, "type2d", flat);
        Build2D(flat);
        BuildVR(vr);
    }

    static void Build2D(GameObject root)
    {
        Camera("MenuCamera", root, 0, 1.7f, 0);
        GameObject canvas = ScreenCanvas("MainMenuCanvas", root).gameObject;
        canvas.AddComponent<AudioSource>();
        Label("Title", canvas, 0, 350, "_title", TextTransformType.Uppercase);
        // The buttons are centred and 100 apart, from y 150 down to -150, below the title at 350.
        Button haulTruck = Button("HaulTruckButton", canvas, 0, 150, "_haulTruck");
        Button language = Button("LanguageButton", canvas, 0, 50, "_language");
        Button credits = Button("CreditsButton", canvas, 0, -50, "_credits");
        Button exit = Button("ExitButton", canvas, 0, -150, "_exit");
        // The panel sits at x 300, level with the language button at y 50, and its 140 height
        // holds its two buttons at y 35 and -35.
        GameObject languages = Ui("LanguageContainer", canvas, 300, 50, 200, 140);
        Button finnish = Button("FinnishButton", languages, 0, 35, "_finnish");
        Button english = Button("EnglishButton", languages, 0, -35, "_english");
        languages.SetActive(false);

        // Credits are hidden by disabling the Canvas rather than the object, so the object and its
        // label stay active.
        Canvas creditsCanvas = ScreenCanvas("CreditsCanvas", root);
        Label("CreditsText", creditsCanvas.gameObject, 0, 0, "_creditsText");
        creditsCanvas.enabled = false;

        GameObject loading = LoadingScreen("LoadingScreen", canvas, "Scenes/HaulTruck");
        Add<MainMenu>(canvas, "haulTruckButton", haulTruck, "languageButton", language, "languageContainer", languages,
            "finnishButton", finnish, "englishButton", english, "exitButton", exit, "creditsButton", credits,
            "creditsContainer", creditsCanvas, "loadingScreen", loading);
    }

    /// <summary>A hidden loading screen that loads the scene when it is shown</summary>
    public static GameObject LoadingScreen(string name, GameObject parent, string sceneName)
    {
        // A 1920 by 1080 image centred on its parent, with the label 60 above an 800 by 40 slider.
        GameObject loading = Image(name, parent, 0, 0, 1920, 1080).gameObject;
        Label(name + "Text", loading, 0, 60, "_loading");
        Slider bar = Ui(name + "Bar", loading, 0, 0, 800, 40).AddComponent<Slider>();
        Add<LoadingScreen>(loading, "sceneName", sceneName, "progressBar", bar);
        loading.SetActive(false);
        return loading;
    }

    static void BuildVR(GameObject root)
    {
        VRRig(root);
        // The title sits at 0.5 and the buttons step down by 0.2, from 0.3 to -0.3.
        GameObject menu = Go("VRMenuCanvas", root, 0, 1.5f, 2);
        menu.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        menu.AddComponent<AudioSource>();
        Label("VRTitle", menu, 0, 0.5f, "_title", TextTransformType.Uppercase);
        VRButton<MainMenuSceneSelection>("VRPlayButton", menu, 0, 0.3f, 0, "_haulTruck");
        // The panel lies 0.5 to the right, level with the language button at 0.1, which is given
        // it as the panel to show.
        GameObject languages = Go("VRLanguageContainer", menu, 0.5f, 0.1f, 0);
        VRButton<MainMenuShowPanel>("VRLanguageButton", menu, 0, 0.1f, 0, "_language", "panel", languages);
        VRButton<MainMenuLanguageButton>("VRFinnishButton", languages, 0, 0.06f, 0, "_finnish",
            "languageContainer", languages, "language", MainMenuLanguageButton.Language.fi);
        VRButton<MainMenuLanguageButton>("VREnglishButton", languages, 0, -0.06f, 0, "_english",
            "languageContainer", languages, "language", MainMenuLanguageButton.Language.en);
        languages.SetActive(false);

        GameObject credits = Go("VRCreditsCanvas", root, -1, 1.5f, 2);
        Canvas creditsCanvas = credits.AddComponent<Canvas>();
        creditsCanvas.renderMode = RenderMode.WorldSpace;
        creditsCanvas.enabled = false;
        Label("VRCreditsText", credits, 0, 0.2f, "_creditsText");
        VRButton<CreditsClose>("VRCreditsClose", credits, 0, -0.3f, 0, "_close", "creditsCanvas", creditsCanvas);
        // Built after the credits canvas and the language panel, since it is given both.
        VRButton<MainMenuShowCredits>("VRCreditsButton", menu, 0, -0.1f, 0, "_credits",
            "creditsCanvas", creditsCanvas, "languageContainer", languages);
        VRButton<MainMenuExitGame>("VRExitButton", menu, 0, -0.3f, 0, "_exit");
    }

    /// <summary>The VR player: head, hands, the laser pointers and the controls that read them</summary>
    public static GameObject VRRig(GameObject root, GameObject controls = null)
    {
        // The head is at 1.7, the height of the 2D menu camera; the hands sit 0.2 to each side,
        // 1.2 up and 0.3 ahead.
        GameObject player = Go("PlayerVR", root);
        Camera("Head", player, 0, 1.7f, 0);
        GameObject left = Go("LeftHand", player, -0.2f, 1.2f, 0.3f);
        GameObject right = Go("RightHand", player, 0.2f, 1.2f, 0.3f);
        // the pointers cast from the primary and secondary hands that VRControls gives, so they are not on the hands that TabletVR hides
        GameObject primary = Go("PrimaryPointer", player), secondary = Go("SecondaryPointer", player);
        Add<TabletPointer>(primary, "lineRenderer", primary.AddComponent<LineRenderer>(), "layerMask", (LayerMask)(1 << UILayer));
        Add<TabletPointerSecondary>(secondary, "lineRenderer", secondary.AddComponent<LineRenderer>(), "layerMask", (LayerMask)(1 << UILayer));
        // With a controls object given, VRControls is added to it; with null, a new object is made
        // under root.
        Add<VRControls>(controls ?? Go("VRControls", root), "controllerL", left, "controllerR", right);
        return player;
    }
}
