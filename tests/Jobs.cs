/*
 * Plays one player action per test through command lines that Play hands to the program, then
 * checks static singletons, named scene objects, saved preferences and the text the commands
 * print. Each test begins from the fresh game that Play's constructor builds, so the expected
 * numbers assume that start. Tests that need another vehicle or input mode set a preference and
 * then load Level1 again before checking. Static flags that a test changes by hand are set back
 * within the test when later steps depend on them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>One short test for each thing a player does, played through the program's scenes.</summary>
public class Jobs : Play
{
    [Fact]
    public void KeysAndButtonsDriveTheCar()
    {
        // Holding A gives a horizontal axis of -1, and both front wheels turn to the same negative
        // angle. The Forward button sets a motor torque of 50. The third wheel's pose must match
        // its tire mesh, compared as strings.
        Run("down A", "press Forward", "wait 0.1");
        var car = Car.Static;
        Assert.Equal(-1f, InputController.Static.HorizontalAxis);
        Assert.Equal(1f, InputController.Static.TargetVerical);
        Assert.True(car.wheelColliders[0].steerAngle < 0f && car.wheelColliders[1].steerAngle == car.wheelColliders[0].steerAngle);
        Assert.Equal(50f, car.wheelColliders[0].motorTorque);
        car.wheelColliders[2].GetWorldPose(out var position, out var rotation);
        Assert.Equal((position, rotation).ToString(), (car.tireMeshes[2].position, car.tireMeshes[2].rotation).ToString());
        // Releasing A and holding RightArrow flips the axis to 1. The Brake button gives a
        // vertical axis of -1, and the engine sound's pitch must read -1 as well.
        Run("up A", "down RightArrow", "press Brake", "wait 0.1");
        Assert.Equal(1f, InputController.Static.HorizontalAxis);
        Assert.Equal(-1f, InputController.Static.VerticalAxis);
        Assert.Equal(-1f, SoundController.Static.carEngine.pitch);
    }

    [Fact]
    public void JoystickSteersFullLeftOrRight()
    {
        // The mode is saved and Level1 is reloaded before the axis is read. In this mode any small
        // joystick value, 0.3 or -0.2, gives a full 1 or -1.
        Run("call PlayerPrefs.SetInt selectionMode 1", "call Application.LoadLevel Level1");
        Input.axes["Horizontal"] = 0.3f;
        Run("wait 0.1");
        Assert.Equal(1f, InputController.Static.HorizontalAxis);
        Input.axes["Horizontal"] = -0.2f;
        Run("wait 0.1");
        Assert.Equal(-1f, InputController.Static.HorizontalAxis);
    }

    [Fact]
    public void NitroBoostsWhileTheButtonIsHeld()
    {
        // One second of holding Booster gives a torque of 100, against 50 for Forward. It starts
        // the flame, the boost sound and a field of view above 70. It leaves the energy between
        // 0.6 and 0.75, and the nitro bar shows the same value.
        Run("press Booster", "wait 1");
        var car = Car.Static;
        var energy = Ace_IngameUiControl.Static.nitrousEnergy;
        Assert.Equal(100f, car.wheelColliders[0].motorTorque);
        Assert.True(car.fire.enableEmission && SoundController.Static.nitrousBG.enabled);
        Assert.True(Camera.main.fieldOfView > 70f);
        Assert.InRange(energy, 0.6f, 0.75f);
        Assert.Equal(energy, Ace_IngameUiControl.Static.NitrousBar.fillAmount);
        // After release, the flame and the boost sound stop, and the energy climbs back above the
        // drained value.
        Run("release Booster", "wait 1");
        Assert.False(car.fire.enableEmission || SoundController.Static.nitrousBG.enabled);
        Assert.True(Ace_IngameUiControl.Static.nitrousEnergy > energy);
    }

    [Fact]
    public void CheckpointsCountAndFallsRespawnThere()
    {
        // Of the two checkpoints touched, only one is counted, and the CheckPoint sound plays.
        Run("wait 1.1", "touch CheckPoint1", "touch CheckPoint2");
        var car = Car.Static;
        Assert.Equal(1, Car.checkPointCount);
        Assert.Contains(SoundController.Static.audioSources, s => s.lastPlayed.name == "CheckPoint");
        Ace_IngameUiControl.Static.nitrousEnergy = 0.5f;
        // A fall costs one chance, leaving 4. It puts the car at (0, 1, 20), holds it kinematic
        // for a moment and refills the nitro from 0.5 to 1. By 0.2 s later the car is free again.
        Run("touch Bounds");
        Assert.Equal(4, Ace_IngameUiControl.Static.chancesCount);
        Assert.Equal("(0, 1, 20)", car.transform.position.ToString());
        Assert.True(car.m_rigidBody.isKinematic);
        Assert.Equal(1f, Ace_IngameUiControl.Static.nitrousEnergy);
        Run("wait 0.2");
        Assert.False(car.m_rigidBody.isKinematic);
        Run("at Car0 0 20 30", "wait 7");
        Assert.InRange(car.transform.position.z, 0f, 1f);
        // After PlayAgain, a fall respawns at (0, 1, 0), so the checkpoint reached before is
        // forgotten.
        Run("call Ace_IngameUiControl.OnbuttonClick PlayAgain", "wait 0.1", "touch Bounds");
        Assert.Equal("(0, 1, 0)", Car.Static.transform.position.ToString());
    }

    [Fact]
    public void GameOverWhenChancesRunOut()
    {
        // With no chances left, one fall ends the game: the end menu shows, GameController.isStop
        // is set and the engine sound is off. An ad is asked for within the next second, and
        // Escape returns to MainMenu.
        Ace_IngameUiControl.Static.chancesCount = 0;
        Run("touch Bounds", "wait 0.1");
        Assert.True(Shown("GameEndMenu") && GameController.isStop);
        Assert.False(SoundController.Static.carEngine.enabled);
        Assert.Contains("ad: Ace_IngameUiControl.showAdsOnFinish", Run("wait 1"));
        Assert.Contains("loaded MainMenu", Run("down Escape", "wait 0.02"));
    }

    [Fact]
    public void RivalFailsTheLevelBeforeThePlayerFinishesAndEndsTheGameAtBounds()
    {
        // A rival that reaches LevelFinish first fails the level and freezes its body on all axes.
        // The static flag is cleared by hand so the next step starts clean.
        Run("touch Rival LevelFinish");
        Assert.True(GlobalVariable.levelFailed);
        Assert.Equal(RigidbodyConstraints.FreezeAll, GameObject.Find("Rival").GetComponent<Rigidbody>().constraints);
        GlobalVariable.levelFailed = false;
        // Once the player has finished, the rival's later finish no longer fails the level. A
        // rival leaving bounds shows the end menu, and after PlayAgain the first rule holds again.
        Run("call Application.LoadLevel Level1", "wait 0.02", "touch LevelFinish", "wait 0.5", "touch Rival LevelFinish");
        Assert.False(GlobalVariable.levelFailed);
        Run("touch Rival Bounds");
        Assert.True(Shown("GameEndMenu"));
        Run("call Ace_IngameUiControl.OnbuttonClick PlayAgain", "wait 0.02", "touch Rival LevelFinish");
        Assert.True(GlobalVariable.levelFailed);
    }

    [Fact]
    public void FinishShowsResultsAndPays()
    {
        // Finishing stops the game and shows LevelComplete. 1.5 s later the claps have played and
        // the results read 00:03 for both final and best time, 165 as price, 110 coins in total
        // and 1 saved under Level1.
        Run("wait 2", "touch FinishLine");
        Assert.True(Shown("LevelComplete") && GameController.isStop);
        Run("wait 1.5");
        Assert.Contains(SoundController.Static.audioSources, s => s.lastPlayed.name == "claps");
        Assert.Equal("00:03", Get("GameEnd.finalTime.text"));
        Assert.Equal("00:03", Get("GameEnd.bestTime.text"));
        Assert.Equal("165", Get("GameEnd.priceText.text"));
        Assert.Equal(110, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Assert.True(Shown("Buttons"));
        // One ad is asked for in the following second and none in the second after, so it is
        // requested once.
        Assert.Contains("ad: GameEnd.showAds", Run("wait 1"));
        Assert.DoesNotContain("ad:", Run("wait 1"));
        Assert.Contains("loaded MainMenu", Run("down Escape", "wait 0.02"));
    }

    [Fact]
    public void InGameMenuButtons()
    {
        // Pause sets timeScale to 0. Frame multiplies each frame's time by it, so the level clock
        // stays under 0.1 s through a 1 s wait.
        Run("call Ace_IngameUiControl.OnbuttonClick Pause", "wait 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("PauseMenu") && !Shown("ResumeMenu"));
        Assert.InRange(Time.timeSinceLevelLoad, 0f, 0.1f);
        Run("call Ace_IngameUiControl.OnbuttonClick Resume");
        Assert.Equal(1f, Time.timeScale);
        // NextLevel from Level1 loads Level2 and sets currentLevel to 1. PlayAgain then reloads
        // Level2, comingsoon opens UpGradeLevel, and Home or the Exit button return to MainMenu.
        Assert.Contains("loaded Level2", Run("call Ace_IngameUiControl.OnbuttonClick NextLevel"));
        Assert.Equal(1, GlobalVariable.currentLevel);
        Assert.Contains("loaded Level2", Run("call Ace_IngameUiControl.OnbuttonClick PlayAgain"));
        Assert.Contains("loaded UpGradeLevel", Run("call Ace_IngameUiControl.OnbuttonClick comingsoon"));
        Run("call Application.LoadLevel Level1");
        Assert.Contains("loaded MainMenu", Run("call Ace_IngameUiControl.OnbuttonClick Home"));
        Run("call Application.LoadLevel Level1");
        Assert.Contains("loaded MainMenu", Run("press Exit"));
    }

    [Fact]
    public void SavedVehicleBoostGaugeAndCameraViews()
    {
        // Vehicle index 1 takes effect once Level1 is reloaded, naming both the driven car and the
        // speedometer's target Car1.
        Run("call PlayerPrefs.SetInt VehicleIndex 1", "call Application.LoadLevel Level1", "wait 0.1");
        Assert.Equal("Car1", Car.Static.name);
        Assert.Equal("Car1", Object.FindObjectOfType<SpeedoMeter>().carTransfom.name);
        // The boost gauge shows and is about half full 0.4 s after booastCarDown, and it is hidden
        // by 0.9 s.
        Run("call GameController.booastCarDown", "wait 0.4");
        Assert.True(Shown("Boost"));
        Assert.InRange(GameController.Static.boaster.fillAmount, 0.4f, 0.6f);
        Run("wait 0.5");
        Assert.False(Shown("Boost"));
        // Each camBtnScript call moves the follow camera on by one view and wraps from View2 to
        // View0. The index is saved under Camera, which reads 0 after the third call.
        Assert.Equal("View1", Run("call GameController.camBtnScript", "get GlobalVariable.fellowCam"));
        Assert.Equal("View2", Run("call GameController.camBtnScript", "get GlobalVariable.fellowCam"));
        Assert.Equal("View0", Run("call GameController.camBtnScript", "get GlobalVariable.fellowCam"));
        Assert.Equal(0, PlayerPrefs.GetInt("Camera", -1));
    }

    [Fact]
    public void SoundsPlayByNameOnTwoSources()
    {
        var sources = SoundController.Static.audioSources;
        // Start plays on the first source and the hit on Rival on the second, and later a click
        // replaces start on the first. Pausing disables the engine sound and resuming enables it.
        Run("wait 0.6", "touch Rival");
        Assert.Equal("start", sources[0].lastPlayed.name);
        Assert.Equal("carHit", sources[1].lastPlayed.name);
        Run("wait 1", "call SoundController.PlayClickSound");
        Assert.Equal("click", sources[0].lastPlayed.name);
        Run("call Ace_IngameUiControl.OnbuttonClick Pause");
        Assert.False(SoundController.Static.carEngine.enabled);
        Run("call Ace_IngameUiControl.OnbuttonClick Resume");
        Assert.True(SoundController.Static.carEngine.enabled);
    }

    [Fact]
    public void PaintIsSavedAndShownOnTheCar()
    {
        // color3Sript colours vehicle 1 Green and saves 2 under Material1. The car body built in
        // Level1 then carries that material.
        Run("call PlayerPrefs.SetInt VehicleIndex 1", "call Application.LoadLevel UpGradeLevel", "call PaintScript.color3Sript");
        Assert.Equal("Green", Get("PaintScript.cars.1.material"));
        Assert.Equal(2, PlayerPrefs.GetInt("Material1"));
        Run("call Application.LoadLevel Level1", "wait 0.1");
        Assert.Equal("Green", GameObject.Find("Body").GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void CoinSpinsAndIsPickedUpOnce()
    {
        // After about 0.5 s the coin's z angle is near 15 degrees, a spin of roughly 30 degrees
        // per second. A rival's touch collects nothing, and of two player touches only the first
        // counts.
        Run("wait 0.5");
        var coin = GameObject.Find("Coin1");
        Assert.InRange(coin.transform.eulerAngles.z, 14f, 16f);
        Run("touch Rival Coin1");
        Assert.Equal(0, GlobalVariable.totCoin);
        Run("touch Coin1", "touch Coin1");
        Assert.Equal(1, GlobalVariable.totCoin);
        Assert.Equal("coin", coin.GetComponent<AudioSource>().lastPlayed.name);
        // Collecting the coin leaves two Blast objects. 0.6 s later one Blast is gone and the coin
        // is no longer found.
        Assert.Equal(2, SceneManager.objects.Count(o => o.name == "Blast"));
        Run("wait 0.6");
        Assert.False(Shown("Coin1"));
        Assert.Equal(1, SceneManager.objects.Count(o => o.name == "Blast"));
    }

    [Fact]
    public void SpeedometerNeedleTurnsWithForwardSpeed()
    {
        // A forward speed of 10 turns the needle to 330 degrees, compared to one decimal place.
        Run("wait 0.1");
        Car.Static.m_rigidBody.velocity = new Vector3(0f, 0f, 10f);
        Run("wait 0.02");
        Assert.Equal(330f, GameObject.Find("Needle").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void CarFeel()
    {
        // Hitting the rival spawns two HitParticle objects. Pressing Wings opens the doors and
        // tilts the wing to 330–340 degrees. At height 20 no skidmarks show.
        Run("wait 0.6", "touch Rival");
        Assert.Equal(2, SceneManager.objects.Count(o => o.name == "HitParticle"));
        Run("press Wings", "at Car0 0 20 0", "wait 1");
        var car = Car.Static;
        Assert.True(car.GetComponent<Animator>().GetBool("doorState"));
        Assert.False(Shown("Skidmarks"));
        Assert.InRange(GameObject.Find("Wing").transform.localRotation.eulerAngles.x, 330f, 340f);
        // A car turned to (20, 90, 10) is set upright within 0.5 s and keeps a yaw near 90; the
        // pattern also accepts 89 and a fraction.
        car.transform.rotation = Quaternion.Euler(20f, 90f, 10f);
        Run("wait 0.5");
        Assert.Matches(@"^\(0, 8?9.*, 0\)$", car.transform.eulerAngles.ToString());
        // Back near the ground the skidmarks show again.
        Run("at Car0 0 1 0", "wait 0.1");
        Assert.True(Shown("Skidmarks"));
        // rigidbodyfunction cuts a downward speed of 8 to 1 and keeps the forward 3. The trees are
        // marked as statically batched.
        car.m_rigidBody.velocity = new Vector3(0f, -8f, 3f);
        Run("call CarTweek.rigidbodyfunction");
        Assert.Equal("(0, -1, 3)", car.m_rigidBody.velocity.ToString());
        Assert.True(GameObject.Find("Tree0").GetComponent<MeshRenderer>().isPartOfStaticBatch);
        // The skid trail fades, with alpha between 0.3 and 0.7 after 0.3 s, and is gone a second
        // later.
        Run("wait 0.3");
        Assert.InRange(GameObject.Find("SkidTrail").GetComponent<Renderer>().material.color.a, 0.3f, 0.7f);
        Run("wait 1");
        Assert.False(Shown("SkidTrail"));
    }

    [Fact]
    public void BikePedalRiderAndBoast()
    {
        var rider = GameObject.Find("Rider").GetComponent<Animation>();
        // Holding Pedal sets the input to 1 and plays Stnad while the bike stands. At speed 10 the
        // rider plays Ride, and braking plays Back and brings the input to -1.
        Run("press Pedal", "wait 0.3");
        Assert.Equal(1f, RCCUIController.input);
        Assert.True(rider.IsPlaying("Stnad"));
        Car.Static.m_rigidBody.velocity = new Vector3(0f, 0f, 10f);
        Run("wait 0.1");
        Assert.True(rider.IsPlaying("Ride"));
        Run("release Pedal", "call RCCUIController.isBrakeDown");
        Assert.True(rider.IsPlaying("Back"));
        Run("wait 0.3");
        Assert.Equal(-1f, RCCUIController.input);
        // The boast runs while boasterCounter drops below the 10 that Play sets, and it moves the
        // bike past z -10. Its particle is gone a second later, and the show rider plays one of
        // the five clips.
        Run("call RCCUIController.isBrakeUp", "call RCCUIController.boastBtnDownScript", "wait 0.5");
        Assert.True(Shown("BoastParticle") && RCCUIController.boasterCounter < 10f);
        Assert.True(GameObject.Find("Bike").transform.position.z < -10f);
        Run("wait 1");
        Assert.False(Shown("BoastParticle"));
        var showRider = GameObject.Find("ShowRider").GetComponent<Animation>();
        Assert.Contains(new[] { "Stnad", "Ride", "Right", "Left", "Back" }, showRider.IsPlaying);
    }
}
