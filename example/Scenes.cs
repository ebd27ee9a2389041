// The host's scenes: what the game's scene files would hold, built in code on the stand-in, with
// every script placed and wired as its fields ask. Art is blank placeholders: materials, sprites
// and audio clips with only names, colours and lengths.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public static class Scenes
{
    /// <summary>
    /// These five paints are shared as one array by the garage and by every car's SetCarMeterial,
    /// so an index picks the same colour in both places.
    /// </summary>
    static readonly Material[] paints = { Paint("Red", 1, 0, 0), Paint("Blue", 0, 0, 1), Paint("Green", 0, 1, 0), Paint("Yellow", 1, 1, 0), Paint("Black", 0, 0, 0) };

    /// <summary>
    /// MainMenu gets only a tagged camera and UpGradeLevel gets the garage. Every other name,
    /// Level1 and Level2 included, gets the same race layout.
    /// </summary>
    public static void Build(string level)
    {
        if (level == "UpGradeLevel") Garage();
        else if (level != "MainMenu") Race();
        else Obj("Main Camera").tag = "MainCamera";
    }

    static void Garage()
    {
        var garage = Obj("Garage").AddComponent<PaintScript>();
        // The two vehicles sit under Garage at x 0 and x 4. Each is given a CustomMaterial holding
        // all five paints.
        garage.cars = new[] { 0, 1 }.Select(i => Obj("Vehicle" + i, garage.transform, i * 4).AddComponent<MeshRenderer>()).ToArray();
        garage.carMat = garage.cars.Select(c => new PaintScript.CustomMaterial { cusMat = paints }).ToArray();
    }

    static void Race()
    {
        var camera = Obj("Main Camera", null, 0, 3, -8);
        // The MainCamera tag is what Camera.main and tag searches find.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Box("Ground", 0, 0, 0, 1000, 1, 1000);
        // DropPoint's position is local to Bounds at y -50, so it ends up at world (0, -49, 0).
        Obj("DropPoint", Box("Bounds", 0, -50, 0, 1000, 1, 1000).transform, 0, 1, 0);
        var start = Obj("StartPoint", null, 0, 1, 0);
        start.tag = "StartPoint";
        Box("StartingLocation", 0, 0.5f, -3, 6, 0.2f, 2);
        // StartPoint is checkpoint 0. The two trigger boxes at z 20 and z 40 follow, giving three
        // entries in race order.
        var checkPoints = new List<Transform> { start.transform };
        for (int i = 1; i <= 2; i++) checkPoints.Add(Box("CheckPoint" + i, 0, 1, 20 * i, 10, 3, 1, true).transform);
        Box("Container", 4, 1, 30, 2, 2, 2);
        Box("LevelFinish", 0, 1, 60, 10, 3, 1);
        // The finish trigger at z 58 lies two units before the solid LevelFinish wall at z 60.
        var finish = Box("FinishLine", 0, 1, 58, 10, 3, 1, true);
        finish.AddComponent<AudioSource>();
        var finishLine = finish.AddComponent<FinishLineScript>();
        // LevelComplete starts inactive, so Find and FindObjectOfType skip it until something
        // activates it.
        finishLine.levelComp = Obj("LevelComplete", null, 0, 0, 0, false);
        finishLine.clip = Clip("finish", 2);

        // A single Blast object, parked 100 units below the track, is shared by both coins as
        // blastPart.
        var blast = Obj("Blast", null, 0, -100);
        blast.AddComponent<ParticleSystem>();
        for (int i = 1; i <= 2; i++)
        {
            var coin = Box("Coin" + i, 2, 1, 10 * i, 1, 1, 1, true);
            coin.AddComponent<AudioSource>().clip = Clip("coin", 0.5f);
            coin.AddComponent<CoinScript>().blastPart = blast;
        }
        var rival = Box("Rival", 3, 1, 0, 2, 1, 4);
        // Rival ends up with two colliders of the same size. The solid box comes first, so
        // GetComponent<Collider> returns it, and the second is a trigger.
        var sensor = rival.AddComponent<Collider>();
        sensor.size = new Vector3(2, 1, 4);
        sensor.isTrigger = true;
        rival.AddComponent<Rigidbody>();
        rival.AddComponent<AudioSource>().clip = Clip("failed", 1);
        rival.AddComponent<LevelFailedScript>();

        var trail = Obj("SkidTrail", null, 0, 0.5f, -1);
        trail.AddComponent<MeshRenderer>().material = new Material { name = "Skid" };
        var skidTrail = trail.AddComponent<SkidTrail>();
        // Serialized needs the private field's exact name. A name that does not exist makes
        // GetField return null and SetValue throw.
        Serialized(skidTrail, "persistTime", 1f);
        Serialized(skidTrail, "fadeDuration", 1f);
        Obj("CarTweek").AddComponent<CarTweek>();
        var scenery = Obj("Scenery");
        for (int i = 0; i < 2; i++) Obj("Tree" + i, scenery.transform, 8, 0, 10 * i).AddComponent<MeshRenderer>();
        // MeshCombiner is added after the trees, so both trees are already Scenery's children when
        // it is added.
        scenery.AddComponent<MeshCombiner>();

        var hit = Obj("HitParticle", null, 0, -100);
        hit.AddComponent<ParticleSystem>();
        // Both cars are built, but only the saved index is active. The code expects 0 or 1; any
        // other value leaves both inactive and makes cars[chosen] throw.
        var chosen = PlayerPrefs.GetInt("VehicleIndex", 0);
        var cars = new[] { Car(0, hit, chosen == 0), Car(1, hit, chosen == 1) };
        var player = cars[chosen];

        Obj("InputController").AddComponent<InputController>();
        // These names travel as the sender of OnpointerDown's events, so they must stay spelled
        // exactly as written, "backWard" included.
        foreach (var button in new[] { "Forward", "backWard", "Left", "Right", "Brake", "Booster", "Wings", "Exit" })
            Obj(button).AddComponent<OnpointerDown>();
        var ui = Obj("UI").AddComponent<Ace_IngameUiControl>();
        ui.Resumemenuparent = Obj("ResumeMenu", ui.transform);
        // Only ResumeMenu starts active. The pause, game-end and finish menus start hidden, with
        // Retry under the pause menu.
        ui.pausemenuparent = Obj("PauseMenu", ui.transform, 0, 0, 0, false);
        ui.RetryButton = Obj("Retry", ui.pausemenuparent.transform);
        ui.gameendmenuparent = Obj("GameEndMenu", ui.transform, 0, 0, 0, false);
        ui.gamefinishmenuparent = Obj("FinishMenu", ui.transform, 0, 0, 0, false);
        ui.NitrousBar = Obj("NitrousBar", ui.transform).AddComponent<Image>();
        ui.nitrousEnergy = 1f;
        ui.nitrousReduceCount = 111.3f;
        // GameEnd sits under the inactive FinishMenu, so it counts as inactive in the hierarchy
        // until that menu is shown.
        var results = Obj("GameEnd", ui.gamefinishmenuparent.transform).AddComponent<GameEnd>();
        results.finalTime = Obj("FinalTime", results.transform).AddComponent<Text>();
        results.bestTime = Obj("BestTime", results.transform).AddComponent<Text>();
        results.priceText = Obj("Prize", results.transform).AddComponent<Text>();
        results.buttonGroup = Obj("Buttons", results.transform);

        var sound = Obj("Sound").AddComponent<SoundController>();
        sound.audioSources = new[] { Obj("Source0", sound.transform).AddComponent<AudioSource>(), Obj("Source1", sound.transform).AddComponent<AudioSource>() };
        sound.ClipsName = new[] { "start", "carHit", "CheckPoint", "claps" };
        // Clips follows ClipsName entry for entry, and each clip carries its entry's name and
        // lasts one second.
        sound.Clips = sound.ClipsName.Select(name => Clip(name, 1)).ToArray();
        sound.ClickSound = Clip("click", 0.2f);
        sound.carEngine = Obj("Engine", sound.transform).AddComponent<AudioSource>();
        sound.nitrousBG = Obj("Nitro", sound.transform).AddComponent<AudioSource>();
        sound.nitrousBG.enabled = false;
        sound.bg = Obj("Music", sound.transform);
        sound.bg.AddComponent<AudioSource>().clip = Clip("music", 120);
        sound.listner = camera.AddComponent<AudioListener>();
        sound.soundImage = Obj("SoundIcon", sound.transform).AddComponent<Image>();
        sound.soundOn = new Sprite { name = "SoundOn" };
        sound.soundOff = new Sprite { name = "SoundOff" };

        var game = Obj("GameController").AddComponent<GameController>();
        game.checkPoints = checkPoints.ToArray();
        game.cars = cars;
        game.control = new GameObject[0];
        // A car's last child is CameraPoints because Car creates it last. Adding a child after it
        // would change which object is used here.
        game.camPoints = cars.Select(c => c.transform.GetChild(c.transform.childCount - 1).gameObject).ToArray();
        // Child 0 is the car's Boost particle, created before any other child. Moving it would
        // hand a different object to GameController.
        game.fireParticle = player.transform.GetChild(0).GetComponent<ParticleSystem>();
        game.boaster = Obj("BoostGauge").AddComponent<Image>();
        var speedo = Obj("Speedometer").AddComponent<SpeedoMeter>();
        speedo.needle = Obj("Needle", speedo.transform).transform;
        Serialized(speedo, "speedMutlipler", 3f);

        // The bike is a separate 200 kg body at x -10, worked through RCCUIController rather than
        // through the cars.
        var bike = Obj("Bike", null, -10, 1, 0);
        bike.AddComponent<Rigidbody>().mass = 200;
        var pedal = Obj("Pedal").AddComponent<RCCUIController>();
        pedal.player = bike;
        pedal.boasterSlider = Obj("BoastMeter").AddComponent<Image>();
        pedal.particle = Obj("BoastParticle", bike.transform, 0, 0, 0, false);
        pedal.playerAnimation = Obj("Rider", bike.transform);
        pedal.playerAnimation.AddComponent<Animation>();
        var showRider = Obj("ShowRider", null, -14, 1, 0);
        showRider.AddComponent<Animation>();
        showRider.AddComponent<PlayBikeAnimation>();
    }

    /// <summary>A car; only the saved VehicleIndex's car is active. Child 0 shows GameController's boost.</summary>
    static GameObject Car(int index, GameObject hitParticle, bool chosen)
    {
        // Both cars are tagged Player, but tag searches return only active objects, so they find
        // the chosen car.
        var car = Obj("Car" + index, null, 0, 1, 0, chosen);
        car.tag = "Player";
        car.AddComponent<Collider>().size = new Vector3(2, 1, 4);
        car.AddComponent<Rigidbody>().mass = 1000;
        Obj("Boost", car.transform, 0, 0, -2, false).AddComponent<ParticleSystem>();
        var drive = car.AddComponent<Car>();
        drive.maxTorque = 50;
        drive.brakeForce = 100;
        drive.speedLimit = 20;
        drive.start = 30;
        drive.End = 10;
        // With the straight-line curve used here, 0 gives 0, 10 gives 0.5, and anything from 20 up
        // gives 1.
        drive.steerCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(20, 1));
        drive.centerOfMass = Obj("CenterOfMass", car.transform, 0, -0.3f).transform;
        drive.fire = Obj("Flame", car.transform, 0, 0, -2).AddComponent<ParticleSystem>();
        for (int i = 0; i < 4; i++)
        {
            // Even indices sit on the left (x -0.9) and odd on the right. Indices 0 and 1 are at
            // the front (z 1.5), 2 and 3 at the back.
            float x = i % 2 == 0 ? -0.9f : 0.9f, z = i < 2 ? 1.5f : -1.5f;
            drive.wheelColliders[i] = Obj("Wheel" + i, car.transform, x, -0.3f, z).AddComponent<WheelCollider>();
            drive.wheelColliders[i].radius = 0.4f;
            drive.tireMeshes[i] = Obj("Tire" + i, car.transform, x, -0.3f, z).transform;
        }
        var rays = car.AddComponent<CarRayControl>();
        rays.car = car;
        rays.Playeranimator = car.AddComponent<Animator>();
        rays.hitParticlePrefab = hitParticle;
        var startTrigger = Obj("Startpoint", car.transform);
        startTrigger.AddComponent<Collider>().isTrigger = true;
        startTrigger.AddComponent<Startpoint>();
        var wheelsCheck = Obj("WheelsCheck", car.transform).AddComponent<IsWheelsOnGround>();
        // wheelsCheck gets the very same array as the drive, so the colliders stored in it are
        // shared by both.
        wheelsCheck.colliders = drive.wheelColliders;
        wheelsCheck.Skidmarks = Obj("Skidmarks", wheelsCheck.transform);
        Obj("Wing", car.transform, 0, 0.6f, -1.8f).AddComponent<wingControl>().targetRotationAngle = new Vector3(-30, 0, 0);
        var body = Obj("Body", car.transform);
        body.AddComponent<MeshRenderer>();
        body.AddComponent<SetCarMeterial>().carMat = paints;
        // The camera views sit behind and above the car. View i is at local (0, i, -2i) inside
        // CameraPoints.
        var views = Obj("CameraPoints", car.transform, 0, 3, -8);
        for (int i = 0; i < 3; i++) Obj("View" + i, views.transform, 0, i, -2 * i);
        return car;
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var o = new GameObject(name);
        // The parent is set before localPosition, so x, y and z are relative to the parent.
        // Activity is set last.
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, z);
        o.SetActive(active);
        return o;
    }

    static GameObject Box(string name, float x, float y, float z, float width, float height, float depth, bool trigger = false)
    {
        // Boxes are always top-level objects, so their coordinates are world positions.
        var box = Obj(name, null, x, y, z);
        var collider = box.AddComponent<Collider>();
        collider.size = new Vector3(width, height, depth);
        collider.isTrigger = trigger;
        return box;
    }

    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    static Material Paint(string name, float r, float g, float b) => new Material { name = name, color = new Color(r, g, b) };

    // Sets a private [SerializeField] field, as a scene file does.
    static void Serialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
}
