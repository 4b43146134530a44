using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheMainMenuStartsInTheModeOfTheDevice(bool vr)
    {
        Start(vr);
        Run("frames 1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(vr, Active("VRMenu"));
        Assert.Equal(!vr, Active("Menu2D"));
    }

    [Fact]
    public void TextsComeInFinnishFirstAndFallBack()
    {
        Start();
        Run("frames 1");
        LocalizationManager localization = LocalizationManager.Instance;
        Assert.Equal("fi", localization.CurrentLanguage);
        Assert.Equal("Kaivosauto", Text("HaulTruckButtonLabel"));
        Assert.Equal("_noSuchKey", localization.GetLocalization("_noSuchKey"));
        Assert.Equal("Löysin tarkastuksessa seuraavat poikkeamat: kypärä", localization.GetLocalization("_dialogueDeviations", "kypärä"));
        localization.ChangeLanguge("en");
        Assert.Equal("Suomi", localization.GetLocalization("_finnish"));
        localization.ChangeLanguge("sv");
        Assert.Equal("Suomi", localization.GetLocalization("_finnish"));
        Assert.Equal("Gruvtruck", localization.GetLocalization("_haulTruck"));
    }

    [Fact]
    public void LocalizedTextAppliesItsTransform()
    {
        Start();
        Run("frames 1");
        LocalizedText title = Get<LocalizedText>("Title");
        Assert.Equal("KAIVOSTYÖNTEKIJÄN TURVALLISUUSTARKASTUS", Text("Title"));
        title.Key = "_helmet";
        foreach (var (type, text) in new[] { (TextTransformType.Normal, "kypärä"), (TextTransformType.Uppercase, "KYPÄRÄ"),
            (TextTransformType.Capitalize, "Kypärä") })
        {
            title.TransformType = type;
            Assert.Equal(text, title.Localization);
        }
        title.Key = "_haulTruck";
        title.TransformType = TextTransformType.Lowercase;
        title.SetText();
        Assert.Equal("kaivosauto", Text("Title"));
    }

    [Fact]
    public void TheLanguageListChangesEveryTextAndHides()
    {
        Start();
        Run("frames 1", "click LanguageButton");
        Assert.True(Active("LanguageContainer"));
        Run("click LanguageButton");
        Assert.False(Active("LanguageContainer"));
        Run("click LanguageButton", "click EnglishButton");
        Assert.False(Active("LanguageContainer"));
        Assert.Equal("Haul truck", Text("HaulTruckButtonLabel"));
        Assert.Equal("MINE WORKER'S SAFETY INSPECTION", Text("Title"));
        Run("click LanguageButton", "click FinnishButton");
        Assert.Equal("Kaivosauto", Text("HaulTruckButtonLabel"));
        Assert.Equal("Lopeta", Text("ExitButtonLabel"));
    }

    [Fact]
    public void TheCreditsButtonShowsAndHidesTheCredits()
    {
        Start();
        Run("frames 1", "click CreditsButton");
        Assert.True(Get<Canvas>("CreditsCanvas").enabled);
        Run("click CreditsButton");
        Assert.False(Get<Canvas>("CreditsCanvas").enabled);
    }

    [Fact]
    public void PlayLoadsTheTruckBehindALoadingScreenKeepingTheLanguage()
    {
        Start();
        Run("frames 1", "click LanguageButton", "click EnglishButton", "click HaulTruckButton");
        LocalizationManager localization = LocalizationManager.Instance;
        Assert.True(Active("LoadingScreen"));
        var progress = new System.Collections.Generic.List<float>();
        while (SceneManager.GetActiveScene().name == "MainMenu")
        {
            progress.Add(Get<Slider>("LoadingScreenBar").value);
            Run("frames 1");
        }
        Assert.True(progress.Count > 3);
        Assert.Equal(progress, progress.OrderBy(p => p));
        Assert.Equal(1, progress[^1]);
        Run("frames 1");
        Assert.Equal("HaulTruck", SceneManager.GetActiveScene().name);
        Assert.Same(localization, LocalizationManager.Instance);
        Assert.Equal("en", localization.CurrentLanguage);
        Assert.Equal("Check helmet", Text("Helmet.Title"));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<LocalizationManager>());
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        TextReader input = Console.In;
        Console.SetIn(new StringReader("frames 1\nclick ExitButton\nclick LanguageButton\n"));
        try
        {
            Host.Main(new string[0]);
        }
        finally
        {
            Console.SetIn(input);
        }
        Assert.True(Engine.QuitRequested);
        Assert.False(Active("LanguageContainer"));
    }
}
