/*
 * Checks rules and edge cases with the same commands and fresh state as Jobs: finish timing and
 * pay, nitro limits, how chances are spent, the saved music toggle, the speed limit and braking,
 * and pausing with Escape.
 */
using UnityEngine;
using Xunit;

/// <summary>The game's rules and branches that a player's actions rest on.</summary>
public class Rules : Play
{
    [Fact]
    public void ResultsShowMinutesAndSecondsAndKeepTheBestTime()
    {
        // Moving the start time to -125 gives a run of 125 s, shown as 02:05 (2 × 60 + 5). The
        // price 6875 is 55 per second, as 165 is for 3 s in Jobs.
        Ace_IngameUiControl.Static.startGameTime = -125f;
        Run("touch LevelFinish", "wait 0.5");
        Assert.Equal("02:05", Get("GameEnd.finalTime.text"));
        Assert.Equal("02:05", Get("GameEnd.bestTime.text"));
        Assert.Equal("6875", Get("GameEnd.priceText.text"));
        // A faster 3 s run replaces the best time and adds 110 coins, for 220 in total. A slower 4
        // s run keeps 00:03 as best and adds only 10, for 230.
        Run("call Ace_IngameUiControl.OnbuttonClick PlayAgain", "wait 3", "touch LevelFinish", "wait 0.5");
        Assert.Equal("00:03", Get("GameEnd.bestTime.text"));
        Assert.Equal(220, PlayerPrefs.GetInt("TotalCoins"));
        Run("call Ace_IngameUiControl.OnbuttonClick PlayAgain", "wait 4", "touch LevelFinish", "wait 0.5");
        Assert.Equal("00:04", Get("GameEnd.finalTime.text"));
        Assert.Equal("00:03", Get("GameEnd.bestTime.text"));
        Assert.Equal(230, PlayerPrefs.GetInt("TotalCoins"));
    }

    [Fact]
    public void NitroRefillsToFullAndBoostsOnlyAboveTheFloor()
    {
        var ui = Ace_IngameUiControl.Static;
        // Energy just below full tops up to exactly 1 within half a second and goes no higher.
        ui.nitrousEnergy = 0.999f;
        Run("wait 0.5");
        Assert.Equal(1f, ui.nitrousEnergy);
        // From 0.15, a second of boosting stops near 0.1. ReduceNitrousEnergy at 0 leaves the
        // energy at 0.
        ui.nitrousEnergy = 0.15f;
        Run("press Booster", "wait 1");
        Assert.InRange(ui.nitrousEnergy, 0.09f, 0.11f);
        ui.nitrousEnergy = 0f;
        Run("call Ace_IngameUiControl.ReduceNitrousEnergy");
        Assert.Equal(0f, ui.nitrousEnergy);
    }

    [Fact]
    public void FallsContainersStartpointAndReplaySpendChances()
    {
        var ui = Ace_IngameUiControl.Static;
        // Two falls in a row cost only one chance, leaving 4. A fall while touching a Container
        // costs one more and adds 1 to the score.
        Run("touch Bounds", "touch Bounds");
        Assert.Equal(4, ui.chancesCount);
        Run("touch Container", "touch Bounds", "leave Container");
        Assert.Equal(3, ui.chancesCount);
        Assert.Equal(1, ui.ingamescore);
        // 0.2 s later, Startpoint touching Container costs another chance and holds the car
        // kinematic.
        Run("wait 0.2", "touch Startpoint Container");
        Assert.Equal(2, ui.chancesCount);
        Assert.True(Car.Static.m_rigidBody.isKinematic);
        // Replay with one chance left spends it and hides the retry button. With none left, Replay
        // spends nothing.
        ui.chancesCount = 1;
        Run("call Ace_IngameUiControl.OnbuttonClick Replay");
        Assert.Equal(0, ui.chancesCount);
        Assert.False(ui.RetryButton.activeSelf);
        Run("call Ace_IngameUiControl.OnbuttonClick Replay");
        Assert.Equal(0, ui.chancesCount);
    }

    [Fact]
    public void MusicToggleIsSavedAndAppliedOnEnable()
    {
        // setSound turns sound off and saves "False" under Sound. After a reload the Music object
        // is absent and the icon reads SoundOff. Toggling again plays the music and shows SoundOn.
        Run("call SoundController.setSound");
        Assert.Equal("False", PlayerPrefs.GetString("Sound"));
        Run("call Application.LoadLevel Level1");
        Assert.False(Shown("Music"));
        Assert.Equal("SoundOff", SoundController.Static.soundImage.sprite.name);
        Run("call SoundController.setSound");
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("SoundOn", SoundController.Static.soundImage.sprite.name);
    }

    [Fact]
    public void CarPullsBackOverTheSpeedLimitAndBrakingStopsAndTurnsIt()
    {
        // At a forward speed of 25 the car gets a torque of -50. Brake with Left stops it within
        // 0.04 s, and 0.1 s more turns it by 5/3 degrees, compared to two decimal places.
        var car = Car.Static;
        car.m_rigidBody.velocity = new Vector3(0f, 0f, 25f);
        Run("wait 0.02");
        Assert.Equal(-50f, car.wheelColliders[0].motorTorque);
        Run("press Brake", "press Left", "wait 0.04");
        Assert.Equal(Vector3.zero, car.m_rigidBody.velocity);
        var heading = car.transform.eulerAngles.y;
        Run("wait 0.1");
        Assert.Equal(heading + 5f / 3f, car.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void EscapePausesAndResumesLikeTheButtonsWhileNotGameOver()
    {
        // Escape pauses as the button does and mutes the engine. After a button pause, Escape
        // resumes the game. Nitro still refills afterwards, and the level is still Level1.
        Run("down Escape", "wait 0.02");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("PauseMenu") && !Shown("ResumeMenu"));
        Assert.False(SoundController.Static.carEngine.enabled);
        Run("call Ace_IngameUiControl.OnbuttonClick Resume", "call Ace_IngameUiControl.OnbuttonClick Pause", "down Escape", "wait 0.02");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("ResumeMenu") && !Shown("PauseMenu"));
        Assert.True(SoundController.Static.carEngine.enabled);
        Ace_IngameUiControl.Static.nitrousEnergy = 0.5f;
        Run("wait 0.5");
        Assert.True(Ace_IngameUiControl.Static.nitrousEnergy > 0.5f);
        Assert.Equal("Level1", Application.loadedLevelName);
    }
}
