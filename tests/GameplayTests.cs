/*
 * Drives the gameplay scene through host command lines and checks what follows. Each test starts
 * play and sends the game manager's button methods, frames, trigger entries and ad results. It
 * then asserts on which objects show, transforms, saved prefs, time scale, quality, skybox and
 * printed output. Position and Rotation read the transform of the object that Get returns.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameplayTests : Round
{
    static Vector3 Position(string name) { return Get(name).transform.position; }

    static System.Numerics.Quaternion Rotation(string name) { return Get(name).transform.rotation.value; }

    [Fact]
    public void StartShowsTheSavedLevelAndSpawnsTheSavedBikeThatTheCameraFollows()
    {
        // Setting a near-zero time scale beforehand shows that starting play puts it back to 1.
        // The bike clone sits at Point2, z = 100 * 1 = 100, and the camera's default offset of -8
        // puts the camera at 92.
        Time.timeScale = 0.0001f;
        Play(1, 2);
        Assert.True(Shown("Level2") && !Shown("Level1"));
        Assert.Equal(100, Position("Bike3(Clone)").z);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(92, Position("MainCamera").z);
        Assert.Equal("Ist", RenderSettings.skybox.name);
        Assert.Contains("Ad shown: video", output.ToString());
    }

    [Fact]
    public void Levels6And12ChangeTheSkybox()
    {
        Play(6);
        Assert.Equal("Second", RenderSettings.skybox.name);
        Play(12);
        Assert.Equal("Third", RenderSettings.skybox.name);
    }

    [Fact]
    public void QualityDropsBelow25FpsAndRisesAbove()
    {
        Play(0);
        // Seventy frames of 0.05 seconds run at 20 per second, below 25, so quality falls to 0;
        // after a restart, 160 default frames of 0.02 seconds run at 50 per second and raise it to
        // 5.
        Run("frames 70 0.05");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Run("RestartFunc", "frames 160");
        Assert.Equal(5, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        Play(0);
        Run("PauseFunc");
        // Time is only checked to be nearly stopped, not exactly 0.
        Assert.True(Time.timeScale < 0.001f);
        Assert.True(Shown("PausePanel") && !Shown("ControlsPanel"));
        Run("ResumeFunc");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("ControlsPanel") && !Shown("PausePanel"));
    }

    [Fact]
    public void ClearPaysCoinsAndNextLevelLoadsTheFollowingLevel()
    {
        Play(0);
        Run("ClearFunc");
        // Clearing the first level is expected to add 500 to Coins and 300 to CoinsText, and to
        // save 1 as LevelID.
        Assert.Equal(500, Pref("Coins"));
        Assert.Equal(300, Pref("CoinsText"));
        Assert.Equal(1, Pref("LevelID"));
        Assert.True(Shown("ClearPanel") && !Shown("ControlsPanel"));
        Run("NextLevelFunc", "frames 2");
        Assert.True(Shown("Level2") && !Shown("ClearPanel"));
        Assert.Equal(100, Position("Bike1(Clone)").z);
        // On the last level LevelID stays at 17, and a restart shows Level18 again.
        Play(17);
        Run("ClearFunc", "RestartFunc", "frames 2");
        Assert.Equal(17, Pref("LevelID"));
        Assert.True(Shown("Level18") && Shown("Bike1(Clone)"));
    }

    [Fact]
    public void FailShowsThePanelThenRestartReloadsAndMenuReturns()
    {
        Play(0);
        Run("FailedFunc");
        Assert.True(Shown("FailedPanel") && !Shown("ControlsPanel"));
        Run("RestartFunc", "frames 2");
        Assert.True(Shown("Level1") && !Shown("FailedPanel"));
        Run("MenuFunc", "frames 2");
        Assert.Equal("mainmenu", SceneManager.loadedScene);
    }

    [Fact]
    public void ReviveMovesTheBikeToTheLastCheckpointEntered()
    {
        Play(0);
        // The first frame spawns the bike. Checkpoint2, at z 60, is the last checkpoint entered,
        // so a revive from z 75 is expected to put the bike back at 60 on the next frame.
        Run("frames 1", "enter Checkpoint1", "enter Checkpoint2", "FailedFunc");
        var bike = Get("Bike1(Clone)");
        bike.transform.position = new Vector3(0, 0, 75);
        Run("ReviveFunc");
        Assert.True(GameManager.revive);
        Assert.True(Shown("ControlsPanel") && !Shown("FailedPanel"));
        Assert.Equal(1, Time.timeScale);
        Run("frames 1");
        Assert.Equal(60, bike.transform.position.z);
        Assert.False(bike.GetComponent<BikeControl>().crash);
    }

    [Fact]
    public void ASkippedReviveVideoLeavesTheFailedPanel()
    {
        Play(0);
        // A skipped video is expected to leave the failed state as it was, with time still
        // stopped.
        Run("FailedFunc", "ad Skipped", "ReviveFunc");
        Assert.False(GameManager.revive);
        Assert.True(Shown("FailedPanel"));
        Assert.True(Time.timeScale < 0.001f);
    }

    [Fact]
    public void ExtraCoinsPaysForAFinishedVideoOnly()
    {
        Play(0);
        CoinsFollowTheVideoRule("ShowRewardedVideoForExtraCoins");
    }

    [Fact]
    public void SoundTurnsOffAndOnAndTheLinksOpen()
    {
        Play(0);
        SoundGoesOffAndOn();
        Run("FreeDownloadStuntsMega", "FreeDownloadFarmingSimulator");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.stunts&hl=en", output.ToString());
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.farming&hl=en", output.ToString());
    }

    [Fact]
    public void ObstaclesDropTheirStonesSwingAndSpin()
    {
        Play(0);
        Run("enter LargeStone", "enter Stones", "enter Rock");
        Assert.True(Shown("Pathar1") && Shown("Pathar2") && Shown("Rocks"));
        // After one frame each spinner has turned about a single axis, and the pendulum is still
        // near its -60 degree start, whose Z component is sin(-30°) = -0.5.
        Run("frames 1");
        Assert.True(Rotation("Rotate").X > 0.01f && Rotation("Rotate").Y == 0);
        Assert.True(Rotation("RotateBlade").Y > 0.01f && Rotation("RotateBlade").X == 0);
        Assert.True(Rotation("RotateHinge").X < -0.01f && Rotation("RotateHinge").Y == 0);
        Assert.True(Rotation("Pendulum").Z < -0.45f);
        // After 500 frames of 0.02 seconds, the pendulum is expected to rest exactly on
        // PendulumTo's rotation.
        Run("frames 500");
        Assert.Equal(Rotation("PendulumTo"), Rotation("Pendulum"));
    }
}
