/*
 * Shows a loading screen with a progress slider while a scene loads asynchronously by build index.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;

public class LiveLoading : MonoBehaviour
{
    public Slider Slider;

    public static int currentLevel;

    public GameObject LoadingScreen;

    // Use this for initialization
    void Start () {
        LoadingScreen.SetActive(false);
    }

    public void LoadLevel(int SceneIndex)
    {
        StartCoroutine(LoadAsynchronously(SceneIndex));
    }

   IEnumerator LoadAsynchronously(int SceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(SceneIndex);

        LoadingScreen.SetActive(true);

        currentLevel = PlayerPrefs.GetInt("currentLevel");
        while (!operation.isDone)
        {

            // Loading progress only reaches 0.9 before the scene activates, so dividing by 0.9
            // maps it onto 0–1. For example, 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            Slider.value = progress;

            Debug.Log(progress);
            yield return null;
        }


    }
}
