/*
 * Polls the Escape key every 0.01 seconds from a coroutine started on enable. When the shared
 * CurrentScreen list holds any screen, the back event goes to the last one. Otherwise it either
 * shows a refusal toast or opens the exit screen.
 */
using LS;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class BackController : MonoBehaviour
{
    /// <summary>
    /// Used as a stack: the last entry is the screen that receives Escape.
    /// </summary>
    public static List<UIScreens> CurrentScreen = new List<UIScreens>();
    void OnEnable()
    {
        StartCoroutine("ActiveBackButton");
    }
    void Start()
    {
    }
    IEnumerator ActiveBackButton()
    {
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (CurrentScreen.Count > 0)
                {
                    LSEventManager.BackButtonClicked(CurrentScreen[CurrentScreen.Count - 1]);
                }
                else
                {
                    // Exit is offered only in the Game scene, once IS_I_ACCEPT is non-zero and no
                    // tutorial exists; both blocking cases show the same toast.
                    if (PlayerPrefs.GetInt("IS_I_ACCEPT", 0)==0 || SceneManager.GetActiveScene().name != "Game")
                    {
                        ToastPlugin.ToastHelper.ShowToast("You can not go back at this stage.", false);
                    } else if (TutorialManager.inst.IsTutorialExist)
                    {
                        ToastPlugin.ToastHelper.ShowToast("You can not go back at this stage.", false);
                    }
                    else
                    {
                        LSEventManager.OpenScreen(UIScreens.GameExit);
                    }
                }

            }
            yield return new WaitForSeconds(0.01f);
        }
    }
}
