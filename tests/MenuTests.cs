/*
 * Checks the main menu scene through host command lines. Each test sends menu button method names
 * and frames. It then asserts on which panels and bikes show, button and label states, saved prefs
 * and the loaded scene, and on the ad, banner and URL lines printed to the output. The garage and
 * coin tests rely on PlayerPrefs values such as Bike1, BikeNumber and CoinsText.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Round
{
    [Fact]
    public void StartOwnsTheFirstBikeShowsTheAdsAndRunsTime()
    {
        // Setting the time scale near zero first shows that the menu's start puts it back to 1;
        // the ad lines come from the ads stub, using adsJD's placements "video" and "banner".
        Time.timeScale = 0.0001f;
        Host.Boot();
        Assert.Equal(1, Pref("Bike1"));
        Assert.Equal(1, Time.timeScale);
        var ads = output.ToString();
        Assert.Contains("Ad loaded: video", ads);
        Assert.Contains("Ad shown: video", ads);
        Assert.Contains("Banner shown: banner", ads);
    }

    [Fact]
    public void PlayHidesTheBannerAndFillsTheLoadingSliderUntilGameplayLoads()
    {
        Run("PlayBtn");
        Assert.Contains("Banner hidden", output.ToString());
        Assert.True(Shown("LoadingScreen"));
        var slider = Get("Slider").GetComponent<Slider>();
        // The stub's async load gains 0.3 progress a frame, up to 0.9. The slider is expected to
        // be partly filled after two frames and full after four, with the gameplay scene loaded
        // one frame later.
        Run("frames 2");
        var partly = slider.value;
        Run("frames 2");
        Assert.True(partly > 0 && partly < slider.value);
        Assert.Equal(1, slider.value);
        Run("frames 1");
        Assert.Equal("gameplay", SceneManager.loadedScene);
    }

    [Fact]
    public void LinksOpenTheirPagesAndShareOpensTheSharerWithTheStorePage()
    {
        Run("MoreAppsBtn", "FacebookBtn", "FreeDownloadStuntsMega", "FreeDownloadFarmingSimulator", "ShareBtn");
        var opened = output.ToString();
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", opened);
        Assert.Contains("OpenURL https://www.facebook.com/examplestudio", opened);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.stunts&hl=en", opened);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.farming&hl=en", opened);
        // The trailing newline, which Debug.Log writes, checks that nothing follows the app
        // identifier in the shared link.
        Assert.Contains("OpenURL https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=" + Application.identifier + "\n", opened);
    }

    [Fact]
    public void GarageShowsEachBikeWithItsPriceAndBuyOrSelect()
    {
        Run("GarageBtn");
        Assert.True(Shown("GaragePanel") && Shown("RoadForGarage") && Shown("Bike1") && !Shown("MenuPanel"));
        Run("RightButtonFunction", "frames 1");
        Assert.True(Shown("Bike2") && !Shown("Bike1"));
        // Prices are expected to be 0, 2000 and 4000 for the three bikes, and BikeNumber holds the
        // shown bike's index, counting from 0.
        Assert.Equal("2000", Label("CarPriceText"));
        Assert.Equal(1, Pref("BikeNumber"));
        Assert.True(Shown("BuyButton") && Shown("PriceTagImg") && !Shown("SelectCarBtn"));
        Run("LeftButtonFunction", "frames 1");
        Assert.True(Shown("Bike1") && !Shown("Bike2"));
        Assert.Equal("0", Label("CarPriceText"));
        Assert.Equal(0, Pref("BikeNumber"));
        Assert.True(Shown("SelectCarBtn") && !Shown("BuyButton") && !Shown("PriceTagImg"));
    }

    [Fact]
    public void GarageBrowsingStopsAtTheFirstAndTheLastBike()
    {
        Run("GarageBtn", "LeftButtonFunction");
        Assert.True(Shown("Bike1"));
        Assert.Equal("0", Label("CarPriceText"));
        // Three presses to the right from Bike1 stop at Bike3, index 2, just as a left press at
        // Bike1 stays there.
        Run("RightButtonFunction", "RightButtonFunction", "RightButtonFunction", "frames 1");
        Assert.True(Shown("Bike3") && !Shown("Bike2"));
        Assert.Equal("4000", Label("CarPriceText"));
        Assert.Equal(2, Pref("BikeNumber"));
    }

    [Fact]
    public void BuyPaysThePriceOnlyWithEnoughCoins()
    {
        // 3999 coins is one short of Bike3's 4000, so nothing changes; with exactly 4000 coins the
        // purchase leaves 0 and saves Bike3 as owned.
        PlayerPrefs.SetInt("CoinsText", 3999);
        Run("GarageBtn", "RightButtonFunction", "RightButtonFunction", "frames 1", "BuyCarFunction");
        Assert.Equal(3999, Pref("CoinsText"));
        Assert.Equal(0, Pref("Bike3"));
        Assert.True(Shown("BuyButton"));
        PlayerPrefs.SetInt("CoinsText", 4000);
        Run("BuyCarFunction");
        Assert.Equal(0, Pref("CoinsText"));
        Assert.Equal(1, Pref("Bike3"));
        Assert.True(Shown("SelectCarBtn") && !Shown("BuyButton"));
    }

    [Fact]
    public void SelectSavesTheShownBikeAndLoadsGameplay()
    {
        // Five frames give the load time to finish, so gameplay is loaded afterwards.
        Run("GarageBtn", "RightButtonFunction", "frames 1", "SelectBikeFunc", "frames 5");
        Assert.Equal(1, Pref("SelectedBike"));
        Assert.Equal("gameplay", SceneManager.loadedScene);
    }

    [Fact]
    public void SettingsChooseTiltOrNavigationControls()
    {
        Run("SettingBtn", "TiltControl");
        Assert.True(Shown("SettingsPanel") && !Shown("MenuPanel"));
        // TiltControl saves Navigation as 1 and NavigationControl saves it as 0, and each disables
        // its own button.
        Assert.Equal(1, Pref("Navigation"));
        Assert.True(Shown("TiltImage") && !Shown("NavigationImage"));
        Assert.True(Get("NavBtn").GetComponent<Button>().interactable && !Get("TiltBtn").GetComponent<Button>().interactable);
        Run("NavigationControl");
        Assert.Equal(0, Pref("Navigation"));
        Assert.True(Shown("NavigationImage") && !Shown("TiltImage"));
        Assert.True(Get("TiltBtn").GetComponent<Button>().interactable && !Get("NavBtn").GetComponent<Button>().interactable);
        Run("BackToMenuBtn");
        Assert.True(Shown("MenuPanel") && !Shown("SettingsPanel"));
    }

    [Fact]
    public void ExitAsksThenNoReturnsAndYesQuits()
    {
        Run("ExitBtn");
        Assert.True(Shown("ExitPanel") && !Shown("MenuPanel"));
        Run("NoBtn");
        Assert.True(Shown("MenuPanel") && !Shown("ExitPanel"));
        bool quit = false;
        // The test counts the quit with its own handler. Boot, unlike Main, does not hook
        // Environment.Exit, so the test process keeps running. The handler is removed afterwards
        // so that it does not stay on the static event.
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Run("ExitBtn", "YesBtn");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void DoubleCoinsPaysForAFinishedVideoOnly()
    {
        CoinsFollowTheVideoRule("DoubleCoinsFunction");
    }

    [Fact]
    public void SoundTurnsOffAndOn()
    {
        SoundGoesOffAndOn();
    }
}
