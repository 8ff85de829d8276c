/*
 * Runs one gameplay scene. Start reads the saved level and bike indexes from PlayerPrefs, turns on
 * that level's object, spawns the chosen bike at the level's spawn point and aims the camera at
 * it. The UI handlers pause, clear, fail, resume and reload by swapping panels and setting
 * Time.timeScale. Rewarded-ad callbacks either revive the bike or add coins. A revive sets the
 * static revive flag together with the bike's crash flag, and Spawn acts on the pair. The
 * displayed balance always comes from the "CoinsText" key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Looked up after the bike is spawned. The revive callback sets its crash flag.
    /// </summary>
    BikeControl BikeScript;
    public GameObject ClearPanel, PausePanel, FailedPanel, ControlsPanel;
    public GameObject[] Levels;
    public GameObject[] InstantiatePoints;
    public GameObject[] Bikes;
    public GameObject MainCamera, SoundOnBtn, SoundOffBtn;
    public Text CoinsText;
    int levelId;
    int BikeId;
    adsJD ads;
    public Material Ist, Second, Third;
    /// <summary>
    /// Static, so it survives scene reloads; Start clears it. Spawn reads it together with
    /// BikeScript.crash.
    /// </summary>
    public static bool revive;
    /// <summary>
    /// deltaTime is a smoothed frame time and fps is derived from it; both are fed only by Update.
    /// </summary>
    float fps;
    float deltaTime;

    void Start () {

        levelId = PlayerPrefs.GetInt("LevelID");
        Levels[levelId].SetActive(true);
        BikeId = PlayerPrefs.GetInt("BikeNumber");
        // Must run before the Player lookup below, because the bike it spawns is the Player-tagged
        // object found there and at the camera assignment.
        InstantiateBikeFunction();
        revive = false;
        BikeScript = GameObject.FindGameObjectWithTag("Player").GetComponent<BikeControl>();
        // Time.timeScale is global and outlives scene loads, so a reload after pause, clear or
        // fail would otherwise start nearly frozen.
        Time.timeScale = 1;
        ads = GameObject.Find("Ads").GetComponent<adsJD>();
        ads.requestInterstitialAd();
        ads.showInterstitialAd();

        // Levels 6 and 12 swap the skybox; every other level keeps the skybox the scene already
        // has.
        if (levelId==6)
        {
            RenderSettings.skybox = Second;
        }
        if(levelId == 12)
        {
            RenderSettings.skybox = Third;
        }
        // Started by name, so the string must match the coroutine's method name.
        StartCoroutine("AdjustQualityLevel");
    }

    // Update is called once per frame
    private void Update()
    {
        // An exponential moving average that moves 10% toward the latest frame time. Starting from
        // 0, a 0.02 s frame gives 0.002, which reads as 500 fps. The average only settles after
        // many frames, hence the wait in AdjustQualityLevel.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        fps = 1.0f / deltaTime;
        CoinsText.text = PlayerPrefs.GetInt("CoinsText").ToString();
    }

    private IEnumerator AdjustQualityLevel()
    {

        // WaitForSeconds uses scaled time, so if the game is paused at 0.0001 the check is pushed
        // far into the future.
        yield return new WaitForSeconds(3);

        // Below 25 smoothed fps picks quality index 0, otherwise index 5. The check runs once per
        // scene load.
        if (fps < 25)
            QualitySettings.SetQualityLevel(0);
        else
            QualitySettings.SetQualityLevel(5);

        print(QualitySettings.GetQualityLevel());
    }

    public void PauseFunc()
    {
        // Scaled time nearly stops until ResumeFunc, a revive, or a scene load sets it back to 1.
        Time.timeScale = 0.0001f;
        PausePanel.SetActive(true);
        ControlsPanel.SetActive(false);
        ads.showInterstitialAd();
    }

    public void ClearFunc()
    {
        Time.timeScale = 0.0001f;
        ClearPanel.SetActive(true);
        // "Coins" gets 500 here, while the displayed balance under "CoinsText" gets 300 below. The
        // garage shop spends "CoinsText".
        int Coins = PlayerPrefs.GetInt("Coins");
        Coins += 500;
        PlayerPrefs.SetInt("Coins", Coins);
        // The next gameplay load reads this ID; clearing the last level keeps it on the last level.
        PlayerPrefs.SetInt("LevelID", Mathf.Min(PlayerPrefs.GetInt("LevelID") + 1, Levels.Length - 1));
        Time.timeScale = 0.0001f;
        ControlsPanel.SetActive(false);
        PlayerPrefs.SetInt("CoinsText", PlayerPrefs.GetInt("CoinsText") + 300);
        CoinsText.text = PlayerPrefs.GetInt("CoinsText").ToString();
        ads.showInterstitialAd();
    }

    public void FailedFunc()
    {
        Time.timeScale = 0.0001f;
        FailedPanel.SetActive(true);
        ControlsPanel.SetActive(false);
        ads.showInterstitialAd();
    }

    public void RestartFunc()
    {
        // Reloading re-reads LevelID, so after ClearFunc this loads the next level, or the last again.
        SceneManager.LoadScene("gameplay");
    }

    public void MenuFunc()
    {
        ads.showInterstitialAd();
        SceneManager.LoadScene("mainmenu");
    }

    public void ResumeFunc()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
        ControlsPanel.SetActive(true);
    }

    public void ReviveFunc()
    {
        ShowRewardedVideoForRevive();
    }

    public void NextLevelFunc()
    {
        SceneManager.LoadScene("gameplay");
        ControlsPanel.SetActive(false);
    }

    public void FreeDownloadStuntsMega()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stunts&hl=en");
    }

    public void FreeDownloadFarmingSimulator()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.farming&hl=en");
    }

    public void InstantiateBikeFunction()
    {
        print("Bike Inst " +Bikes.Length);
        // Only the iteration whose index equals levelId spawns, so a levelId outside 0–17 spawns
        // no bike. InstantiatePoints is indexed by level and Bikes by BikeId.
        for (int i = 0; i < 18; i++)
        {
            if (levelId == i)
            {
                Instantiate(Bikes[BikeId], InstantiatePoints[i].transform.position, InstantiatePoints[i].transform.rotation);
                // Falls back to the MainCamera tag when the field was left unassigned.
                if(MainCamera == null)
                {
                    MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
                }
                MainCamera.GetComponent<BikeCamera>().target = GameObject.FindGameObjectWithTag("Player").transform;
            }
        }
    }

    /// <summary>
    /// Disables the "Sounds" AudioSource and shows SoundOffBtn; SoundOff reverses both.
    /// </summary>
    public void SoundOn()
    {
        GameObject.Find("Sounds").GetComponent<AudioSource>().enabled = false;
        SoundOffBtn.SetActive(true);
        SoundOnBtn.SetActive(false);
    }

    public void SoundOff()
    {
        GameObject.Find("Sounds").GetComponent<AudioSource>().enabled = true;
        SoundOffBtn.SetActive(false);
        SoundOnBtn.SetActive(true);
    }

    /// <summary>
    /// The result arrives later through HandleShowResultForRevive, not as a return value.
    /// </summary>
    void ShowRewardedVideoForRevive()
    {

        // Define the result handler callback
        ShowOptions options = new ShowOptions()
        {
            resultCallback = HandleShowResultForRevive
        };

        // Show the ad
        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResultForRevive(ShowResult result)
    {
        // Only a finished video revives. The bike's crash flag and revive are both set, so Spawn's
        // next Update moves the Player to the last checkpoint and clears crash. The game then
        // unpauses with controls shown.
        if (result == ShowResult.Finished)
        {

            revive = true;
            BikeScript.crash = true;
            FailedPanel.SetActive(false);
            ControlsPanel.SetActive(true);
            Time.timeScale = 1;
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

    public void ShowRewardedVideoForExtraCoins()
    {
        ShowOptions options = new ShowOptions()
        {
            resultCallback = HandleShowResultForExtraCoins
        };
        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResultForExtraCoins(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // A zero or negative balance gets 250 added (0 becomes 250, -100 becomes 150). A
            // positive balance is doubled (400 becomes 800).
            if (PlayerPrefs.GetInt("CoinsText") <= 0)
            {
                PlayerPrefs.SetInt("CoinsText", PlayerPrefs.GetInt("CoinsText") + 250);
                CoinsText.text = PlayerPrefs.GetInt("CoinsText").ToString();
            }
            else
            {
                PlayerPrefs.SetInt("CoinsText", PlayerPrefs.GetInt("CoinsText") * 2);
                CoinsText.text = PlayerPrefs.GetInt("CoinsText").ToString();
            }
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
}
