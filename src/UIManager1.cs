/*
 * Runs the gameplay UI, keeping coins, upgrade levels, unlocked levels and one-time dialog flags
 * in PlayerPrefs. Start shows a one-time story dialog, or the help dialog whose level instructions
 * are typed out letter by letter; HelpOK then starts the mission. GameOverUI shows the win or lose
 * dialog, pays out coins, advances UnlockLevels and shows an ad on mobile. Pause and resume change
 * the time scale and toggle the car controller and listed audio sources. Scene changes load
 * asynchronously while Update fills the loading bar. The shop methods spend coins on gun and
 * health levels, capped at 3, and on a bazooka unlock, and a finished rewarded video adds one
 * coin.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

using UnityEngine.Advertisements;

public class UIManager1 : MonoBehaviour
{
    public Transform LoadingDailog, pauseDailog, gameLoseDailog, gameWinDailog, rateUsDailog, bazokaDailog, helpDailog, storyDailog;
    public Image loadingSlider;

    public AudioClip gameWin, gameLose;

    public GameObject[] levels;
    /// <summary>
    /// Disabled on pause and on game over, and re-enabled only by ResumeGame.
    /// </summary>
    public AudioSource[] stopAudios;
    public Text coinsText;
    /// <summary>
    /// Indicator objects; for a stored level N, the first N are turned on, so each array needs at
    /// least 3 entries.
    /// </summary>
    public GameObject[] gunLevels, healthLevels;
    public AudioClip buyUpgrade, notEnoughMoney;
    public GameObject lockedImage;
    public GameObject popUp, bazokaImage;
    public GameObject[] bazoka;

    public string mInstruction;
    public GameObject instructionBox;
    public AudioSource instructionSound;
    public GameObject nextBtn;
    public GameObject car;

    public GameObject okBtn, storyOkBtn;

    /// <summary>
    /// Set by Loading and polled every frame by Update to drive loadingSlider.
    /// </summary>
    [HideInInspector]
    public AsyncOperation asyncLevelLoad;
    AudioSource myAudio;
    bool once, once1, once2;
    /// <summary>
    /// Kept so HelpOK can stop the typing effect before it finishes.
    /// </summary>
    Coroutine typer;
    LevelStats levelStats;

    void Start()
    {
        myAudio = GetComponent<AudioSource>();
        levelStats = GetComponent<LevelStats>();
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows 0 coins and level 0
        // upgrades.
        coinsText.text = PlayerPrefs.GetInt("coins").ToString();
        SetGunLevels();
        SetHealthLevels();
        once = false;
        once1 = true;
        once2 = true;
        car.GetComponent<RCC_CarControllerV3>().enabled = true;



        // Set to 1 by BazokaUpgrade, so the image stays hidden on later loads.
        if (PlayerPrefs.GetInt("bazokaImage") == 1)
        {
            bazokaImage.SetActive(false);
        }
        // storyBox is still 0 on a first run, so the story dialog comes first; StoryOK stores 1,
        // and after that the help dialog opens directly.
        if (PlayerPrefs.GetInt("storyBox") == 0)
        {
            storyDailog.gameObject.SetActive(true);
            StartCoroutine(StoryDelayBtn());
        }
        else
        {
            helpDailog.gameObject.SetActive(true);
            ShowInstruction();
        }
    }

    IEnumerator StoryDelayBtn()
    {
        yield return new WaitForSeconds(1.5f);
        storyOkBtn.SetActive(true);
    }
    /// <summary>
    /// Reads the instructions from a LevelStats found in the scene, not from the cached levelStats
    /// field.
    /// </summary>
    public void ShowInstruction()
    {

        mInstruction = FindObjectOfType<LevelStats>().levelInstructions;
        typer = StartCoroutine(Typer());
    }
    /// <summary>
    /// Appends one character every 0.05 s with a sound. A 40-character text takes about 2 s, then
    /// the OK button appears 2 s later. Text is appended with +=, so anything already in the box
    /// stays in front.
    /// </summary>
    IEnumerator Typer()
    {
        yield return new WaitForSeconds(0.05f);
        string word = mInstruction;
        foreach (char letter in word.ToCharArray())
        {
            instructionBox.GetComponent<Text>().text += letter;
            instructionSound.Play();
            yield return new WaitForSeconds(0.05f);

        }
        instructionSound.Stop();

        yield return new WaitForSeconds(2f);
        okBtn.SetActive(true);

    }

    void Update()
    {
        try
        {
            if (asyncLevelLoad != null)
            {
                // Progress is clamped into 0 to 1 before it becomes the loading bar's fill.
                loadingSlider.fillAmount = Mathf.Clamp(asyncLevelLoad.progress, 0.0f, 1.0f);
            }
        }
        catch (System.NullReferenceException)
        {
            Debug.Log("Async not loaded!");
        }
        // && binds tighter than ||, so `once` guards each side separately.
        if (PlayerPrefs.GetInt("coins") >= 25 && !once || PlayerPrefs.GetInt("UnlockLevels") >= 5 && !once)
        {
            // After this is set, the first check never runs again.
            once = true;
            lockedImage.SetActive(false);
        }

        // Checked every frame without the once flag, so four unlocked levels or 25 coins keep
        // lockedImage hidden.
        if (PlayerPrefs.GetInt("UnlockLevels") >= 4 || PlayerPrefs.GetInt("coins") >= 25)
        {
            lockedImage.SetActive(false);
        }
    }

    void PlayButtonSound()
    {
        myAudio.Play();
    }
    /// <summary>
    /// status true means a win. A win shows the rate dialog once on ActiveLevel 2 and the bazooka
    /// dialog once on ActiveLevel 3, both tracked by flags. It also adds 5 coins and shows an ad 1
    /// s later on Android or iPhone.
    /// </summary>
    public void GameOverUI(bool status)
    {
        if (status)
        {
            if (PlayerPrefs.GetInt("ActiveLevel") == 2 && PlayerPrefs.GetInt("RatUs") == 0)
            {
                rateUsDailog.gameObject.SetActive(true);
                PlayerPrefs.SetInt("RatUs", 1);
            }

            if (PlayerPrefs.GetInt("ActiveLevel") == 3 && PlayerPrefs.GetInt("Bazoka") == 0)
            {

                bazokaDailog.gameObject.SetActive(true);
                PlayerPrefs.SetInt("Bazoka", 1);
            }




            gameWinDailog.gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("ActiveLevel") == 9)
            {
                nextBtn.SetActive(false);
            }
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 5);
            PlayerPrefs.Save();
            // Unlocks only when the highest unlocked level is won: UnlockLevels 4 with ActiveLevel
            // 4 becomes 5, while replaying level 2 changes nothing, and nothing unlocks from level
            // 10 on.
            if (PlayerPrefs.GetInt("ActiveLevel") < 10 && (PlayerPrefs.GetInt("UnlockLevels") == PlayerPrefs.GetInt("ActiveLevel")))
            {
                PlayerPrefs.SetInt("UnlockLevels", PlayerPrefs.GetInt("ActiveLevel") + 1);
            }
            myAudio.PlayOneShot(gameWin);
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Invoke("WinDelay", 1f);
            }

        }
        else
        {
            gameLoseDailog.gameObject.SetActive(true);
            myAudio.PlayOneShot(gameLose);
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Invoke("LoseDelay", 1f);
            }
        }
        foreach (AudioSource audio in stopAudios)
        {
            audio.enabled = false;
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Hides the dialog and opens the store page for the game.
    /// </summary>
    public void RateUS()
    {
        rateUsDailog.gameObject.SetActive(false);

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.air.robot.transform");
    }

    public void Later()
    {
        rateUsDailog.gameObject.SetActive(false);
    }

    public void BazokaOK()
    {
        bazokaDailog.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by name through Invoke in GameOverUI, as is LoseDelay.
    /// </summary>
    void WinDelay()
    {
        Advertisement.Show();
    }

    void LoseDelay()
    {
        Advertisement.Show();
    }




    /// <summary>
    /// Closes help, stops the typing coroutine and its sound, then starts the mission through
    /// Power_mechanics.instance.
    /// </summary>
    public void HelpOK()
    {
        PlayButtonSound();
        helpDailog.gameObject.SetActive(false);
        StopCoroutine(typer);
        instructionSound.Stop();
        Power_mechanics.instance.StartMission();
    }

    /// <summary>
    /// Saves storyBox before opening help, so the story dialog is not shown again on later loads.
    /// </summary>
    public void StoryOK()
    {
        PlayButtonSound();
        storyDailog.gameObject.SetActive(false);
        PlayerPrefs.SetInt("storyBox", 1);
        PlayerPrefs.Save();
        helpDailog.gameObject.SetActive(true);
        ShowInstruction();
    }
    public void OK()
    {
        popUp.SetActive(false);
    }

    /// <summary>
    /// Paid unlock: with 30 coins, UnlockLevels 2 and no bazooka yet, coins drop to 5 and the
    /// bazooka is activated. With UnlockLevels of 4 or more it unlocks free. Once bazokaActivated
    /// is 1, further presses change nothing.
    /// </summary>
    public void BazokaUpgrade()
    {
        if (PlayerPrefs.GetInt("coins") < 25 && PlayerPrefs.GetInt("UnlockLevels") < 4)
        {
            popUp.SetActive(true);
        }
        if (PlayerPrefs.GetInt("coins") >= 25 && PlayerPrefs.GetInt("UnlockLevels") < 4 && PlayerPrefs.GetInt("bazokaActivated") == 0)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 25);
            coinsText.text = PlayerPrefs.GetInt("coins").ToString();
            lockedImage.SetActive(false);
            if (PlayerPrefs.GetInt("bazokaImage") == 0)
            {
                bazokaImage.SetActive(false);
                PlayerPrefs.SetInt("bazokaImage", 1);
            }
            PlayerPrefs.SetInt("bazokaActivated", 1);
            PlayerPrefs.Save();

        }
        else if (PlayerPrefs.GetInt("UnlockLevels") >= 4 && PlayerPrefs.GetInt("bazokaActivated") == 0)
        {
            lockedImage.SetActive(false);
            if (PlayerPrefs.GetInt("bazokaImage") == 0)
            {
                bazokaImage.SetActive(false);
                PlayerPrefs.SetInt("bazokaImage", 1);
            }
            PlayerPrefs.SetInt("bazokaActivated", 1);
            PlayerPrefs.Save();
        }
    }

    public void PauseGame()
    {
        PlayButtonSound();
        // A near-zero scale instead of 0, so time still creeps forward; delays measured with
        // WaitForSeconds take about 1000 times longer while paused.
        Time.timeScale = 0.001f;
        car.GetComponent<RCC_CarControllerV3>().enabled = false;

        foreach (AudioSource audio in stopAudios)
        {
            audio.enabled = false;
        }
        pauseDailog.gameObject.SetActive(true);
    }

    public void ResumeGame()
    {
        PlayButtonSound();
        Time.timeScale = 1f;
        car.GetComponent<RCC_CarControllerV3>().enabled = true;

        foreach (AudioSource audio in stopAudios)
            audio.enabled = true;
        pauseDailog.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores normal time before loading, so the reloaded scene does not start slowed down;
    /// FreeKillRestart and MainMenu do the same.
    /// </summary>
    public void RestartGame()
    {
        PlayButtonSound();
        Time.timeScale = 1f;
        pauseDailog.gameObject.SetActive(false);
        LoadingDailog.gameObject.SetActive(true);
        StartCoroutine(Loading("GamePlay"));
    }

    public void FreeKillRestart()
    {
        PlayButtonSound();
        Time.timeScale = 1f;
        pauseDailog.gameObject.SetActive(false);
        LoadingDailog.gameObject.SetActive(true);
        StartCoroutine(Loading("FreeKillMode"));
    }

    public void MainMenu()
    {
        PlayButtonSound();
        Time.timeScale = 1f;
        pauseDailog.gameObject.SetActive(false);
        LoadingDailog.gameObject.SetActive(true);
        StartCoroutine(Loading("MainMenu"));
    }

    public void NextLevel()
    {
        PlayButtonSound();
        Time.timeScale = 1f;
        gameWinDailog.gameObject.SetActive(false);
        LoadingDailog.gameObject.SetActive(true);
        // ActiveLevel is incremented before the scene reloads, so the GamePlay scene starts on the
        // next level.
        PlayerPrefs.SetInt("ActiveLevel", PlayerPrefs.GetInt("ActiveLevel") + 1);
        StartCoroutine(Loading("GamePlay"));
    }

    /// <summary>
    /// Stores the operation so Update can report its progress on the loading bar.
    /// </summary>
    IEnumerator Loading(string LevelName)
    {
        asyncLevelLoad = SceneManager.LoadSceneAsync(LevelName);
        yield return asyncLevelLoad;

    }

    /// <summary>
    /// Costs 5 coins per level, up to 3: with 12 coins at level 1, coins become 7 and level 2, and
    /// SetGunLevels turns on indicators 0 and 1. healthUpgrade works the same way.
    /// </summary>
    public void gunUpgrade()
    {
        if (PlayerPrefs.GetInt("gunLevel") < 3)
        {
            if (PlayerPrefs.GetInt("coins") >= 5)
            {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 5);
                coinsText.text = PlayerPrefs.GetInt("coins").ToString();
                PlayerPrefs.SetInt("gunLevel", PlayerPrefs.GetInt("gunLevel") + 1);
                PlayerPrefs.Save();
                SetGunLevels();
                myAudio.PlayOneShot(buyUpgrade);
            }
            else
            {

                myAudio.PlayOneShot(notEnoughMoney);
            }
        }
    }

    public void healthUpgrade()
    {
        if (PlayerPrefs.GetInt("healthLevel") < 3)
        {
            if (PlayerPrefs.GetInt("coins") >= 5)
            {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 5);
                coinsText.text = PlayerPrefs.GetInt("coins").ToString();
                PlayerPrefs.SetInt("healthLevel", PlayerPrefs.GetInt("healthLevel") + 1);
                PlayerPrefs.Save();
                SetHealthLevels();


                myAudio.PlayOneShot(buyUpgrade);
            }
            else
            {
                myAudio.PlayOneShot(notEnoughMoney);
            }
        }
    }

    /// <summary>
    /// Clamps a stored level above 3 so the loop never reads past index 2. It only turns indicators
    /// on and never off; SetHealthLevels matches.
    /// </summary>
    public void SetGunLevels()
    {
        if (PlayerPrefs.GetInt("gunLevel") > 3)
        {
            PlayerPrefs.SetInt("gunLevel", 3);
        }

        for (int i = 0; i < PlayerPrefs.GetInt("gunLevel"); i++)
        {
            gunLevels[i].SetActive(true);
        }
    }

    public void SetHealthLevels()
    {
        if (PlayerPrefs.GetInt("healthLevel") > 3)
        {
            PlayerPrefs.SetInt("healthLevel", 3);
        }

        for (int i = 0; i < PlayerPrefs.GetInt("healthLevel"); i++)
        {
            healthLevels[i].SetActive(true);
        }
    }

    /// <summary>
    /// Coins are awarded only when the result is Finished; a skipped or failed video gives nothing.
    /// </summary>
    public void ShowRewardedVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            if (result == ShowResult.Finished)
            {
                RewardedVideoCallBack();
            }
        };
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Adds one coin, saves, and refreshes the shown total.
    /// </summary>
    public void RewardedVideoCallBack()
    {
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 1);
        PlayerPrefs.Save();
        coinsText.text = PlayerPrefs.GetInt("coins").ToString();

    }
}
