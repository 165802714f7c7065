/*
 * Checks a server for a newer game version and asks the player to update. The object survives
 * scene loads. Each time the main menu or one of the two online town scenes loads, it fetches the
 * version at once and restarts a 600-second timer that fetches again only while an online town
 * scene is active. A server number above the client's opens an update dialog, and a failed request
 * shows an error message.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VersionManager : MonoBehaviour
{
    private int clientVersion;
    private int serverVersion;

    public bool isAmazon;

    void Start()
    {
        clientVersion = 1055;
        // Keeping the object alive across scenes lets the sceneLoaded handler and its coroutines
        // keep running.
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnLevelLoaded;
    }

    void OnLevelLoaded(Scene level, LoadSceneMode mode)
    {
        if (level.name == "01_MainMenu")
        {
            Get_Version_From_URL();
            // Stopping first means at most one timer chain is running after a scene loads again.
            StopCoroutine("Check_Version_Thread");
            StartCoroutine("Check_Version_Thread", 600.0f);
        }
        else
        if (level.name == "03_MiniTown_OnLine")
        {
            Get_Version_From_URL();
            StopCoroutine("Check_Version_Thread");
            StartCoroutine("Check_Version_Thread", 600.0f);
        }
        else
        if (level.name == "03_MiniTown_OnLine_No_PVP")
        {
            Get_Version_From_URL();
            StopCoroutine("Check_Version_Thread");
            StartCoroutine("Check_Version_Thread", 600.0f);
        }
    }

    void NewVersionPopUp()
    {
        AndroidDialog dialog = AndroidDialog.Create(LanguageManager.menuText[50], LanguageManager.menuText[51], LanguageManager.menuText[52], LanguageManager.menuText[53], AndroidDialogTheme.ThemeDeviceDefaultLight);
        dialog.ActionComplete += OnDialogClose;
    }

    void NewVersionPopUpAmazon()
    {
        // No result handler is attached to this dialog, so closing it does nothing further.
        AndroidDialog dialog = AndroidDialog.Create(LanguageManager.menuText[50], LanguageManager.menuText[59], AndroidDialogTheme.ThemeDeviceDefaultLight);
    }

    void NewVersionPopUpFailed()
    {
        AndroidMessage message = AndroidMessage.Create(LanguageManager.menuText[54], LanguageManager.menuText[55]);
    }

    private void OnDialogClose(AndroidDialogResult result)
    {
        switch (result)
        {
            case AndroidDialogResult.YES:
                Application.OpenURL("market://details?id=com.sampledeveloper.CutePocketCatAndPuppy3D");
                break;
            case AndroidDialogResult.NO:
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    Debug.Log("No button pressed");
                }
                break;
            default:
                break;
        }
    }

    void Get_Version_From_URL()
    {
        WWW w = new WWW("http://versioncheck.example/Cute_Pocket_Cat_And_Puppy_3D/Cute_Pocket_Cat_And_Puppy_3D_Check_Game_Version.php");
        StartCoroutine("Get_Version_From_URL_Thread", w);
    }

    IEnumerator Get_Version_From_URL_Thread(WWW w)
    {
        yield return w;
        // Yielding on the WWW waits for the download to finish before error and text are read.
        if (w.error == null)
        {
            // The reply must be a plain integer, which is then compared with clientVersion; text
            // that fails to parse ends the check with no message.
            if (int.TryParse(w.text, out serverVersion))
            {
                if (serverVersion > clientVersion)
                {
                    if (Application.platform == RuntimePlatform.WindowsEditor)
                    {
                        Debug.Log("Update game please");
                    }

                    if (!isAmazon)
                    {
                        NewVersionPopUp();
                    }
                    else
                    if (isAmazon)
                    {
                        NewVersionPopUpAmazon();
                    }
                }
                else
                {
                    if (Application.platform == RuntimePlatform.WindowsEditor)
                    {
                        Debug.Log("Game is up to date");
                    }
                }
            }
        }
        else
        {
            NewVersionPopUpFailed();
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                Debug.Log("Error: Can't check version on server side");
            }
        }
    }

    IEnumerator Check_Version_Thread(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // In the main menu the chain ends after one wait; in the online scenes each check
        // schedules the next one 600 seconds later.
        if (SceneManager.GetActiveScene().name == "03_MiniTown_OnLine" || SceneManager.GetActiveScene().name == "03_MiniTown_OnLine_No_PVP")
        {
            Get_Version_From_URL();
            StartCoroutine("Check_Version_Thread", 600.0f);
        }
    }
}
