/*
 * Runs the in-race UI for one level. Other scripts reach it through the static Static reference.
 * Pausing and resuming set Time.timeScale to 0 or 1 and swap the pause and resume panels, and
 * named button clicks turn into scene loads, restarts and checkpoint resets. While no menu is
 * open, LateUpdate refills nitrousEnergy and copies it into NitrousBar. Car drains the energy
 * through ReduceNitrousEnergy, lowers chancesCount, and ends the race through GameFinishMenuActive
 * or gameend. Both end paths set GameController.isStop and raise showAdsOnFinish one second later,
 * and best times and coin totals are kept in PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Ace_IngameUiControl : MonoBehaviour
{

    public GameObject Resumemenuparent;
    public GameObject pausemenuparent;
    public GameObject gameendmenuparent;
    public GameObject gamefinishmenuparent;

    /// <summary>
    /// Static is assigned in Start, so it is only reliable once this object's Start has run.
    /// </summary>
    public static Ace_IngameUiControl Static;
    public int ingamescore = 0;
    public float startGameTime;
    public float EndGameTime;
    public float currentRaceTime;
    public float BestRaceTime;
    public bool isGemeOver;
    bool ismenuactive;

    public Image NitrousBar;
    public float nitrousEnergy;

    public GameObject RetryButton;
    /// <summary>
    /// chancesCount is the number of remaining retries. Replay, Bounds hits on the car and
    /// Startpoint triggers lower it, and Car calls gameend once it drops below zero.
    /// </summary>
    public int chancesCount = 5;
    /// <summary>
    /// This one rate drives both refill and drain: refill adds nitrousReduceCount/2000 per second
    /// and drain removes nitrousReduceCount/300 per second. At 111.3, a full bar drains in about
    /// 2.7 s, and refilling from empty takes about 18 s.
    /// </summary>
    [Range(0, 111.3f)]
    public float nitrousReduceCount;


    void Start()
    {
        Static = this;
        startGameTime = Time.timeSinceLevelLoad;
        // timeScale is global and survives scene loads, so setting it here makes the level start
        // unpaused whatever the previous scene left.
        Time.timeScale = 1f;
        ismenuactive = false;
        GlobalVariable.levelComp = false;
    }

    void AutoNitrousUpdate()
    {
        // The refill stops at 1, and the else branch pulls any overshoot back to exactly 1, so the
        // bar's fillAmount stays within 0 to 1.
        if (nitrousEnergy < 1)
        {
            nitrousEnergy = nitrousEnergy + nitrousReduceCount/2000 * Time.deltaTime;

        }
        else
        {
            nitrousEnergy = 1;

        }

    }

    public void ReduceNitrousEnergy()
    {
        // Car only calls this while energy is above 0.1, so in practice draining stops one step
        // below 0.1 rather than at 0.
        if (nitrousEnergy > 0)
        {
            nitrousEnergy = nitrousEnergy - nitrousReduceCount / 300 * Time.deltaTime;

        }

    }

    /// <summary>
    /// Escape is handled in priority order. After game over it loads the main menu; otherwise it
    /// pauses if timeScale is 1 and resumes if it is 0.
    /// </summary>
    private void LateUpdate()
    {
        Time_IngameCount();

        //GameEnd Menu Back Button
        if (Input.GetKeyDown(KeyCode.Escape) && isGemeOver)
        {
            // The load is asynchronous, so frames keep running until it completes, and timeScale
            // is not changed here.
            Application.LoadLevelAsync("MainMenu");
        }

        else if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale == 1f)
        {
            Time.timeScale = 0f;

            pausemenuparent.SetActive(true);
            Resumemenuparent.SetActive(false);
            ismenuactive = true;
            SoundController.Static.muteSounds();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
            pausemenuparent.SetActive(false);
            Resumemenuparent.SetActive(true);
            ismenuactive = false;
            SoundController.Static.resetListner();

        }

        // Auto Nitrous Energy Update And Maintain;

        if (!ismenuactive)
        {
                    // The refill only runs while no menu is shown, but the bar is still redrawn
                    // every frame.
                    AutoNitrousUpdate();
        }
        NitrousBar.fillAmount = nitrousEnergy;
       
    }
    /// <summary>
    /// Each click is dispatched by the button's name string, which must match one of these
    /// case-sensitive literals; any other name does nothing.
    /// </summary>
    public void OnbuttonClick(string buttonname)
    {
        switch (buttonname)
        {            case "Pause":
                ismenuactive = true;
                Time.timeScale = 0f;
                pausemenuparent.SetActive(true);
                Resumemenuparent.SetActive(false);
                SoundController.Static.PlayClickSound();
                SoundController.Static.muteSounds();
                break;
            case "Resume":
                Time.timeScale = 1f;
                ismenuactive = false;
                Resumemenuparent.SetActive(true);
                pausemenuparent.SetActive(false);
                SoundController.Static.PlayClickSound();


                ismenuactive = false;
                SoundController.Static.resetListner();

                break;
            case "PlayAgain":
                Time.timeScale = 1f;
                // The statements after LoadLevel still execute within this call.
                Application.LoadLevel(Application.loadedLevelName);
                SoundController.Static.PlayClickSound();
                ismenuactive = false;
                break;
            case "Home":
                SoundController.Static.PlayClickSound();
                Time.timeScale = 1f;
                Application.LoadLevel("MainMenu");
                break;
            case "NextLevel":
                // This loads the next scene by build index, and GlobalVariable.currentLevel is
                // advanced alongside it.
                Application.LoadLevel(Application.loadedLevel + 1);
                Resumemenuparent.SetActive(false);
                SoundController.Static.PlayClickSound();
                GlobalVariable.currentLevel++;
                ismenuactive = false;
                break;
            case "Replay":
                // Each Replay spends one chance and moves the car back through
                // Startpoint.Static.Reset. When the last chance is used, the retry button is
                // hidden: starting from 1, the count goes to 0, the car resets and the button
                // disappears.
                if (chancesCount > 0)
                {
                    chancesCount--;
                    Startpoint.Static.Reset();
                    SoundController.Static.PlayClickSound();
                    if (chancesCount <= 0) { RetryButton.SetActive(false); }
                }
                break;
            case "comingsoon":
                Application.LoadLevelAsync("UpGradeLevel");
                SoundController.Static.PlayClickSound();
                break;
        }
    }

    /// <summary>
    /// Loss path: it shows the game-over panel, sets GameController.isStop and sets isGemeOver so
    /// that Escape returns to the main menu. Unlike pause, it leaves timeScale at 1, so the
    /// scaled-time Invoke still fires.
    /// </summary>
    public void gameend()
    {
        gameendmenuparent.SetActive(true);
        pausemenuparent.SetActive(false);
        SoundController.Static.muteSounds();
        ismenuactive = true;
        GameController.isStop = true;
        isGemeOver = true;
        Invoke("lateDisplayAd", 1f);


    }



    /// <summary>
    /// Win path, run 0.3 s after GameFinishMenuActive. The race time is level time minus
    /// startGameTime, and it is stored truncated into GameController.cTime.
    /// </summary>
    void GameFinish()
    {

        currentRaceTime = Time.timeSinceLevelLoad - startGameTime;
        GameController.cTime = (int)currentRaceTime;
        GlobalVariable.levelComp = true;

        // A stored best time of 0 means there is no record yet. A new best is saved when there is
        // no record or the current time is lower, and it earns a 100-coin bonus on top of the 10
        // coins every finish gets. For example, with a best of 42.5 and a current time of 40.1,
        // the best becomes 40.1 and TotalCoins rises by 110.
        if (PlayerPrefs.GetFloat(Application.loadedLevelName + "_BestTime", 0f) == 0 || PlayerPrefs.GetFloat(Application.loadedLevelName + "_BestTime", 0f) > currentRaceTime)
        {
            PlayerPrefs.SetFloat(Application.loadedLevelName + "_BestTime", currentRaceTime);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 100);
        }

        BestRaceTime = PlayerPrefs.GetFloat(Application.loadedLevelName + "_BestTime", 0f);

        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 10);
        gamefinishmenuparent.SetActive(true);
        pausemenuparent.SetActive(false);

        // Marks the level as completed by storing 1 under a key equal to the scene name.
        PlayerPrefs.SetInt(Application.loadedLevelName, 1);
        SoundController.Static.muteSounds();
        ismenuactive = true;
        GameController.isStop = true;
        isGemeOver = true;
        Invoke("lateDisplayAd", 1f);
    }
    /// <summary>
    /// Raises showAdsOnFinish with a null sender and null args, and does nothing when no handler is
    /// subscribed.
    /// </summary>
    private void lateDisplayAd()
    {
        if (showAdsOnFinish != null)
        {
            showAdsOnFinish.Invoke(null, null);
        }
    }

    /// <summary>
    /// Because this event is static, its subscribers stay attached across scene reloads unless they
    /// unsubscribe.
    /// </summary>
    public static EventHandler showAdsOnFinish;

    void Time_IngameCount()
    {
        TimeSpan t = TimeSpan.FromSeconds(Time.timeSinceLevelLoad - startGameTime);

        string answer = string.Format("{0}:  {1}:  {2}",
                                      t.Minutes + "M",
                                      t.Seconds + "S",
                                      t.Milliseconds + "Ms");
    }

    private bool isGameOver;

    public bool isStartPoint;

    bool doOnce = false;
    /// <summary>
    /// The doOnce guard makes repeated finish-line contacts schedule GameFinish only once. Nothing
    /// in this class clears it, so only a new instance can finish again.
    /// </summary>
    public void GameFinishMenuActive()
    {
        if (doOnce) { return; }
        doOnce = true;

        SoundController.Static.playSoundFromName("claps");
        Invoke("GameFinish", 0.3f);
    }


}
