/*
 * Drives the main menu and garage. Start marks the first bike as owned and loads ads. In the
 * garage, the arrows walk the Bikes array, keeping exactly one bike visible. Each frame, Update
 * writes the visible bike's index to "BikeNumber", which sets the purchase price and which
 * gameplay reads to spawn a bike. LockSystem chooses Buy or Select from an ownership flag stored
 * under each bike's GameObject name. Play and Select load build index 1 through LiveLoading.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour
{
    public GameObject MenuPanel, LoadingPanel, SettingsPanel, ExitPanel, GaragePanel, CoinsPanel;
    public GameObject SoundOffBtn, SoundOnBtn, NavigationImage, TiltImage, BgImage;
    public GameObject[] Bikes;
    public GameObject RoadForGarage;

    int coins;
    int BikeNumber;
    /// <summary>
    /// Drives the price label in step with BikeNumber: label 0, 2000 or 4000 for positions 0–2.
    /// </summary>
    int counter;
    int price;
    public GameObject BuyButton, SelectCarBtn, PriceTagImg, CoinsTextImg;
    public Button TiltBtn, NavBtn;
    public Text CarPriceText, CoinsText;

    LiveLoading Loading;
    adsJD ads;
    void Start()
    {
        Time.timeScale = 1;
        Loading = GameObject.Find("LiveLoading").GetComponent<LiveLoading>();
        // A flag of 1 means owned; a bike whose key was never set reads 0 and counts as locked.
        PlayerPrefs.SetInt(Bikes[0].name, 1);
        ads = GameObject.Find("Ads").GetComponent<adsJD>();
        ads.requestInterstitialAd();
        ads.showInterstitialAd();
        ads.showBannerAd();
    }

    private void Update()
    {
        // Only indexes 0–2 are checked. If none is active the stored value is left as it was; if
        // several are active, the highest index wins.
        if (Bikes[0].activeInHierarchy == true)
        {
            PlayerPrefs.SetInt("BikeNumber", 0);
        }
        if (Bikes[1].activeInHierarchy == true)
        {
            PlayerPrefs.SetInt("BikeNumber", 1);
        }
        if (Bikes[2].activeInHierarchy == true)
        {
            PlayerPrefs.SetInt("BikeNumber", 2);
        }

        CoinsText.text = PlayerPrefs.GetInt("CoinsText").ToString();
    }

    public void PlayBtn()
    {
        ads.removeBanner();
        SettingsPanel.SetActive(false);
        CoinsPanel.SetActive(false);
        Loading.LoadLevel(1);
    }

    public void GarageBtn()
    {
        MenuPanel.SetActive(false);
        BgImage.SetActive(false);
        GaragePanel.SetActive(true);
        RoadForGarage.SetActive(true);
        // BikeNumber and counter are not reset here, so the arrows continue from the last browsed
        // index.
        Bikes[0].SetActive(true);
        ads.showInterstitialAd();
    }

    public void ExitBtn()
    {
        ExitPanel.SetActive(true);
        MenuPanel.SetActive(false);
        ads.showInterstitialAd();
    }

    public void SettingBtn()
    {
        MenuPanel.SetActive(false);
        SettingsPanel.SetActive(true);
    }

    public void MoreAppsBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void ShareBtn()
    {
        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void FacebookBtn()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    public void FreeDownloadStuntsMega()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stunts&hl=en");
    }

    public void FreeDownloadFarmingSimulator()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.farming&hl=en");
    }

    public void BackToMenuBtn()
    {
        SettingsPanel.SetActive(false);
        MenuPanel.SetActive(true);
        GaragePanel.SetActive(false);
        ads.showInterstitialAd();
    }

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

    public void NavigationControl()
    {
        // Stores 0 for button steering; TiltControl stores 1 under the same key.
        PlayerPrefs.SetInt("Navigation", 0);
        TiltImage.SetActive(false);
        NavigationImage.SetActive(true);
        TiltBtn.interactable = true;
        NavBtn.interactable = false;
        print("balala" + PlayerPrefs.GetInt("Navigation"));
    }

    public void TiltControl()
    {
        PlayerPrefs.SetInt("Navigation", 1);
        TiltImage.SetActive(true);
        NavigationImage.SetActive(false);
        TiltBtn.interactable = false;
        NavBtn.interactable = true;
        print("balala" + PlayerPrefs.GetInt("Navigation"));
    }

    public void YesBtn()
    {
        Application.Quit();
    }
    public void NoBtn()
    {
        ExitPanel.SetActive(false);
        MenuPanel.SetActive(true);
    }

    public void LeftButtonFunction()
    {
        counter--;
        Debug.Log("" + counter);

        // At -1, counter is clamped back to 0 and the price label keeps its last text.
        if (counter == -1)
        {
            counter = 0;
        }
        else if (counter == 0)
        {
            CarPriceText.text = "0";
        }
        else if (counter == 1)
        {
            CarPriceText.text = "2000";
        }
        else if (counter == 2)
        {
            CarPriceText.text = "4000";
        }
        // At index 0 the same bike is shown again rather than moving below zero.
        if (BikeNumber > 0)
        {
            disable_all();
            Bikes[BikeNumber -= 1].SetActive(true);
            LockSystem();
        }
        else if (BikeNumber == 0)
        {
            disable_all();
            Bikes[0].SetActive(true);
            LockSystem();
        }
        else
        {
            disable_all();
            Bikes[BikeNumber -= 1].SetActive(true);
        }
    }

    public void RightButtonFunction()
    {
        // Does nothing at the last index. counter only advances inside this branch, so it stays in
        // step with BikeNumber.
        if (BikeNumber < Bikes.Length - 1)
        {
            counter++;
            Debug.Log("" + counter);

            disable_all();
            Bikes[BikeNumber += 1].SetActive(true);
            LockSystem();
            if (counter == 0)
            {
                CarPriceText.text = "0";
            }
            else if (counter == 1)
            {
                CarPriceText.text = "2000";
            }
            else if (counter == 2)
            {
                CarPriceText.text = "4000";
            }
        }
    }

    /// <summary>
    /// Copies "BikeNumber" into "SelectedBike" for indexes 0–2 only, then starts loading.
    /// </summary>
    public void SelectBikeFunc()
    {
        if (PlayerPrefs.GetInt("BikeNumber") == 0)
        {
            PlayerPrefs.SetInt("SelectedBike", 0);
        }
        if (PlayerPrefs.GetInt("BikeNumber") == 1)
        {
            PlayerPrefs.SetInt("SelectedBike", 1);
        }
        if (PlayerPrefs.GetInt("BikeNumber") == 2)
        {
            PlayerPrefs.SetInt("SelectedBike", 2);
        }
        Loading.LoadLevel(1);
    }


    public void BuyCarFunction()
    {
        // The price is index times 2000. With 5000 coins, buying bike 2 costs 4000 and leaves
        // 1000. The flag is set on Bikes[BikeNumber], which Update keeps equal to the stored
        // index.
        price = PlayerPrefs.GetInt("BikeNumber");
        price = price * 2000;
        if (PlayerPrefs.GetInt("CoinsText") >= price)
        {
            PlayerPrefs.SetInt("CoinsText", PlayerPrefs.GetInt("CoinsText") - price);
            PlayerPrefs.SetInt(Bikes[BikeNumber].name, 1);
            BuyButton.SetActive(false);
            SelectCarBtn.SetActive(true);
            Debug.Log("Bought");
        }
        else
        {
            Debug.Log("Not enough Coins");
        }
    }

    public void DoubleCoinsFunction()
    {
        ShowRewardedVideoForDoubleYourCoins();
    }

    void ShowRewardedVideoForDoubleYourCoins()
    {
        ShowOptions options = new ShowOptions()
        {
            resultCallback = HandleShowResultForExtraCoins
        };
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// A zero or negative balance gets 250 added, a positive one is doubled. Skipped or failed
    /// videos give nothing.
    /// </summary>
    void HandleShowResultForExtraCoins(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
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

    void LockSystem()
    {
        // A never-set key reads 0, which shows the Buy button and price tag.
        if (PlayerPrefs.GetInt(Bikes[BikeNumber].name) == 0)
        {
            BuyButton.SetActive(true);
            SelectCarBtn.SetActive(false);
            PriceTagImg.SetActive(true);
        }
        else
        {
            SelectCarBtn.SetActive(true);
            BuyButton.SetActive(false);
            PriceTagImg.SetActive(false);
        }
    }

    //function to disable all for right button function
    void disable_all()
    {
        // Hides every bike so the caller can show exactly one.
        for (int i = 0; i < Bikes.Length; i++)
        {
            Bikes[i].SetActive(false);
        }
    }
}
