/*
 * Base class for game tests. Its constructor resets prefs, time, revive flag, ad result, quality
 * level and the engine's object list, captures console output, then boots the host. Helpers send
 * command lines to the host, load gameplay at a stored level and bike, and read objects by name.
 * Two shared checks cover the video coin rule and the sound toggle.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh through the host, with cleared prefs, and reads what it prints.
/// </summary>
public abstract class Round
{
    protected readonly StringWriter output = new StringWriter();

    protected Round()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Time.time = 0;
        GameManager.revive = false;
        Advertisement.result = ShowResult.Finished;
        QualitySettings.SetQualityLevel(3);
        // Output is redirected before Host.Boot so anything printed during boot lands in the
        // writer.
        Console.SetOut(output);
        // Cleared before booting so Get sees only objects from this round.
        Engine.objects.Clear();
        Host.Boot();
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines)
            Host.Run(line);
    }

    /// <summary>Starts the gameplay scene at a saved level with a saved bike.</summary>
    protected static void Play(int level, int bike = 0)
    {
        PlayerPrefs.SetInt("LevelID", level);
        PlayerPrefs.SetInt("BikeNumber", bike);
        SceneManager.LoadScene("gameplay");
        Run("frames 2");
    }

    /// <summary>
    /// First throws if no object has the name; with duplicate names the earliest in the list wins.
    /// </summary>
    protected static GameObject Get(string name) { return Engine.objects.First(o => o.name == name); }

    protected static bool Shown(string name) { return Get(name).activeSelf; }

    protected static string Label(string name) { return Get(name).GetComponent<Text>().text; }

    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    /// <summary>The coin rule of the rewarded videos: 0 gains 250, more doubles, else nothing.</summary>
    protected static void CoinsFollowTheVideoRule(string button)
    {
        // From cleared prefs, coins go 0 to 250, then doubled to 500; after Skipped or Failed
        // results, presses leave 500 unchanged.
        Run(button);
        Assert.Equal(250, Pref("CoinsText"));
        Run(button);
        Assert.Equal(500, Pref("CoinsText"));
        Assert.Equal("500", Label("CoinsText"));
        Run("ad Skipped", button, "ad Failed", button);
        Assert.Equal(500, Pref("CoinsText"));
    }

    protected static void SoundGoesOffAndOn()
    {
        Run("SoundOn");
        Assert.False(Get("Sounds").GetComponent<AudioSource>().enabled);
        Assert.True(Shown("SoundOffBtn") && !Shown("SoundOnBtn"));
        Run("SoundOff");
        Assert.True(Get("Sounds").GetComponent<AudioSource>().enabled);
        Assert.True(Shown("SoundOnBtn") && !Shown("SoundOffBtn"));
    }
}
