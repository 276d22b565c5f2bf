/*
 * Runs the opening splash: CanvasGroups crossfade in sequence, then one of two paths follows.
 * Until the player accepts, stored in the IS_I_ACCEPT PlayerPrefs flag, the AboutUs screen opens;
 * otherwise FirebaseRemoteConfigHandler.Inst.SetupRG runs. While the flag is 0, the back button
 * shows a toast on the AboutUs screen. Separate public methods show a looping loading label and
 * load the Game scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ToastPlugin;

public class Splash : MonoBehaviour
{
    [SerializeField] GameObject loading;
    [SerializeField] TextMeshProUGUI txtLoading;
    [SerializeField] CanvasGroup[] images;

    IEnumerator loadingText;
    void OnEnable()
    {
        if (PlayerPrefs.GetInt("IS_I_ACCEPT", 0) == 0)
        {
            LSEventManager.OnBackClicked += Back;
        }
    }

    void OnDisable()
    {
        if (PlayerPrefs.GetInt("IS_I_ACCEPT", 0) == 1)
        {
            LSEventManager.OnBackClicked -= Back;
        }
        if (loadingText != null)
        {
            StopCoroutine(loadingText);
        }
    }
    private void Awake()
    {
        loading.SetActive(false);

        // A progress reset clears acceptance, so the AboutUs screen shows again.
        if (PlayerProgress.Inst.isReset)
        {
            PlayerPrefs.SetInt("IS_I_ACCEPT", 0);
        }
    }
    public void StartGameSplashScreen()
    {
        StartCoroutine(Starting());
    }

    /// <summary>
    /// Each step waits 1.5 seconds, then crossfades images[i] out and images[i + 1] in over 2
    /// seconds. N images give N - 1 fades; three images take about 7 seconds plus the final
    /// 1-second wait. The do-while runs its body at least once, so images needs at least two
    /// entries.
    /// </summary>
    IEnumerator Starting()
    {
        int i = 0;
        //Start Image Animaation
        do
        {
            yield return new WaitForSeconds(1.5f);
            float elapsed = 0f;
            float duration = 2f;
            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;
                images[i].alpha = Mathf.Lerp(1, 0, elapsed / duration);
                images[i + 1].alpha = Mathf.Lerp(0, 1, elapsed / duration);
                yield return null;
            }
            i++;
        }
        while (images.Length - 1 > i);

        yield return new WaitForSeconds(1);
        if (PlayerPrefs.GetInt("IS_I_ACCEPT", 0) == 0)
        {
            LSEventManager.OpenScreen(UIScreens.AboutUs);
        }
        else
        {
            FirebaseRemoteConfigHandler.Inst.SetupRG();
        }
    }
    IEnumerator LoadGame()
    {
        print("Game Loading Start..");
        var loadingAction = SceneManager.LoadSceneAsync("Game");
        yield return loadingAction;
    }

    public void StartLoadingAnimation()
    {
        loading.SetActive(true);
        if (loadingText != null)
        {
            StopCoroutine(loadingText);
        }
        StartCoroutine(loadingText = LoadingText());
    }

    public void OnLoadGame()
    {
        SceneManager.LoadSceneAsync("Game");
    }
    /// <summary>
    /// Cycles "Loading", "Loading.", "Loading.." and "Loading..." every 0.2 seconds until the loop
    /// is stopped.
    /// </summary>
    IEnumerator LoadingText()
    {
        while (true)
        {
            txtLoading.text = "Loading";
            yield return new WaitForSeconds(.2f);
            txtLoading.text += ".";
            yield return new WaitForSeconds(.2f);
            txtLoading.text += ".";
            yield return new WaitForSeconds(.2f);
            txtLoading.text += ".";
            yield return new WaitForSeconds(.2f);
        }
    }

    /// <summary>
    /// Shows the toast only when the screen is AboutUs.
    /// </summary>
    void Back(UIScreens scr)
    {
        if (scr == UIScreens.AboutUs)
        {
            ToastHelper.ShowToast("You can not go back at this stage.", false);
        }
    }
}
