// The host: the part of the Unity player that the game needs. It has Scenes build each level on
// the stand-in in stubs/, then runs the game from commands read one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Car;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Index 1, "Level1", is the level Start loads; Application.levels gets this same order.
    /// </summary>
    public static readonly string[] Levels = { "MainMenu", "Level1", "Level2", "UpGradeLevel" };
    /// <summary>
    /// Lets Get reach private, static and inherited static members as well as public instance ones.
    /// </summary>
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
    /// <summary>
    /// Collects scene loads and ad calls between commands. Run appends its distinct entries to that
    /// command's output and then empties it.
    /// </summary>
    static readonly List<string> log = new List<string>();

    public static void Main()
    {
        // Start runs before any input is read. The loop ends only when ReadLine returns null, at
        // end of input.
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var shown = Run(line);
            if (shown.Length > 0) Console.WriteLine(shown);
        }
    }

    /// <summary>Starts the game at its first race level.</summary>
    public static void Start()
    {
        Application.levels = Levels;
        // Every scene load builds the level in code and then logs it.
        SceneManager.builder = name =>
        {
            Scenes.Build(name);
            log.Add("loaded " + name);
        };
        // Ads are replaced by log lines, so a run shows when the game would have shown one.
        Ace_IngameUiControl.showAdsOnFinish = (sender, e) => log.Add("ad: Ace_IngameUiControl.showAdsOnFinish");
        GameEnd.showAds = (sender, e) => log.Add("ad: GameEnd.showAds");
        SceneManager.LoadScene(Levels[1]);
        // Drops the "loaded Level1" entry from startup, so the first command's output begins
        // clean.
        log.Clear();
    }

    /// <summary>Runs one command and returns what it shows, one line each.</summary>
    public static string Run(string line)
    {
        // Repeated spaces are ignored. A blank line runs no command, but it still goes through
        // LoadPending and still flushes the log.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var shown = new List<string>();
        try
        {
            if (words.Length > 0) shown.Add(Do(words));
            // This runs after every command. An exception here is reported the same way as one
            // thrown by the command itself.
            SceneManager.LoadPending();
        }
        catch (Exception e)
        {
            // Any failure, including a missing word (w[1] absent gives an index error), becomes
            // one "error:" line, and the log lines still follow it.
            shown.Add("error: " + e.Message);
        }
        shown.AddRange(log.Distinct());
        log.Clear();
        // Commands that return "" add no line, so "down W" alone prints nothing unless something
        // was logged.
        return string.Join("\n", shown.Where(s => s.Length > 0));
    }

    static string Do(string[] w)
    {
        switch (w[0])
        {
            case "down":
                // Key names are parsed as KeyCode member names and are case-sensitive; an unknown
                // name throws and is reported as an error.
                Input.Press(Enum.Parse<KeyCode>(w[1]));
                return "";
            case "up":
                Input.Release(Enum.Parse<KeyCode>(w[1]));
                return "";
            case "press":
                // Sends a fresh PointerEventData to every pointer-down handler on the named active
                // object, not only the first one.
                foreach (var handler in Find(w[1]).GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
                return "";
            case "release":
                foreach (var handler in Find(w[1]).GetComponents<IPointerUpHandler>()) handler.OnPointerUp(new PointerEventData());
                return "";
            case "call":
                return Call(w[1], w.Skip(2).ToArray());
            case "get":
                return Get(w[1]);
            case "touch":
            case "leave":
                // "touch A B" makes A touch B. "touch B" uses the active Player-tagged car as A.
                // The last word is always the second object, and "leave" passes false instead of
                // true.
                var first = w.Length > 2 ? Find(w[1]) : GameObject.FindGameObjectWithTag("Player") ?? throw new Exception("no player car");
                Physics.Contact(first, Find(w[w.Length - 1]), w[0] == "touch");
                return "";
            case "at":
                Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                return "";
            case "wait":
                // For example, "wait 2.5" might print "Level1 t=2.5 car at (0, 1, 3.2)". The car
                // part is omitted when no active Player-tagged object exists.
                SceneManager.Step(Number(w[1]));
                var car = GameObject.FindGameObjectWithTag("Player");
                return $"{Application.loadedLevelName} t={Show(Time.timeSinceLevelLoad)}" + (car ? $" car at {car.transform.position}" : "");
            default:
                throw new Exception("unknown command " + w[0]);
        }
    }

    /// <summary>Calls Type.Method on the scene's component of that type, or a static one.</summary>
    static string Call(string path, string[] args)
    {
        var parts = path.Split('.');
        var (type, name) = (TypeNamed(parts[0]), parts[1]);
        // Only public methods with the name and at least as many parameters as given arguments are
        // tried. The first one whose arguments all convert is invoked.
        foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Where(m => m.Name == name && m.GetParameters().Length >= args.Length))
        {
            var parameters = method.GetParameters();
            object[] values;
            try
            {
                // Arguments that are left off take the parameter's declared default. A
                // FormatException skips to the next overload: "1.5" fails for an int parameter, so
                // a float overload is tried next. A bad enum name throws ArgumentException
                // instead, which ends the call.
                values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            }
            catch (FormatException)
            {
                continue;
            }
            // DoNotWrapExceptions lets the game's own exception message reach Run instead of a
            // TargetInvocationException. Instance methods run on the first active component of the
            // type.
            var result = method.Invoke(method.IsStatic ? null : InScene(type), BindingFlags.DoNotWrapExceptions, null, values, null);
            return method.ReturnType == typeof(void) ? "" : Show(result);
        }
        throw new Exception("no method " + path + " taking " + args.Length);
    }

    /// <summary>
    /// A value of the scene's component of that type, or a static one, or the scene object of that
    /// name; then its members or array items.
    /// </summary>
    static string Get(string path)
    {
        // A path like "GameController.cars.0.name" starts at a type. When no type has the first
        // name, it starts at the active scene object of that name instead.
        var names = path.Split('.');
        var type = Types().FirstOrDefault(t => t.Name == names[0]);
        object value = type == null ? Find(names[0]) : null;
        type ??= typeof(GameObject);
        foreach (var name in names.Skip(1))
        {
            // A numeric segment indexes into an array. Any other segment is looked up as a member
            // of the current value's runtime type.
            if (value is Array list && int.TryParse(name, out var index))
            {
                value = list.GetValue(index);
            }
            else
            {
                var member = type.GetMember(name, All).FirstOrDefault() ?? throw new Exception("no member " + name);
                var field = member as FieldInfo;
                var property = member as PropertyInfo;
                // At the first segment after a type name, value is null. Static members are then
                // read without a target, and instance members are read from the first active
                // component of that type.
                var target = value ?? ((field?.IsStatic ?? property.GetMethod.IsStatic) ? null : InScene(type));
                value = field != null ? field.GetValue(target) : property.GetValue(target);
            }
            // A null value gives type object for the next segment, so a path that continues past
            // null usually fails with "no member".
            type = value?.GetType() ?? typeof(object);
        }
        return Show(value);
    }

    /// <summary>
    /// The game's assembly is searched first, then the engine's, so a game type shadows an engine
    /// type with the same simple name.
    /// </summary>
    static IEnumerable<Type> Types() => new[] { typeof(Car).Assembly, typeof(Object).Assembly }.SelectMany(a => a.GetTypes());

    static Type TypeNamed(string name) => Types().FirstOrDefault(t => t.Name == name) ?? throw new Exception("no type " + name);

    static object InScene(Type type) => Object.FindObjectOfType(type) ?? throw new Exception("no active " + type.Name + " in the scene");

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new Exception("no object " + name);

    /// <summary>
    /// Enums are read by name. Everything else uses the invariant culture, so "1.5" always means
    /// one and a half.
    /// </summary>
    static object Convert(string text, Type type) =>
        type.IsEnum ? Enum.Parse(type, text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Floats get at most four decimals: 2.5f shows "2.5" and 1/3f shows "0.3333". Null shows
    /// "null".
    /// </summary>
    static string Show(object value) => value switch
    {
        null => "null",
        float f => f.ToString("0.####", CultureInfo.InvariantCulture),
        IFormattable x => x.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };
}
