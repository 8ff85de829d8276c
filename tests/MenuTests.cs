using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Round
{
    [Fact]
    public void PlayHidesTheBannerAndFillsTheLoadingSliderUntilGameplayLoads()
    {
        Run("PlayBtn");
        Assert.Contains("Banner hidden", output.ToString());
        Assert.True(Shown("LoadingScreen"));
        var slider = Get("Slider").GetComponent<Slider>();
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
        Assert.Contains("OpenURL https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=" + Application.identifier + "\n", opened);
    }
}
