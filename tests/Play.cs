/*
 * Gives every test a fresh game and passes its command lines to the program.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh, as the program does, and plays it through commands.</summary>
public abstract class Play
{
    /// <summary>
    /// Static fields outlive a test, so they are reset before Program.Start, and tests run one at a
    /// time.
    /// </summary>
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Input.axes.Clear();
        Time.timeScale = 1f;
        GlobalVariable.levelFailed = GlobalVariable.isBrake = false;
        GlobalVariable.totCoin = 0;
        GlobalVariable.currentLevel = 0;
        RCCUIController.boasterCounter = 10f;
        Program.Start();
        Run("wait 0.02");
    }

    /// <summary>
    /// Empty outputs are dropped before joining with newlines.
    /// </summary>
    protected static string Run(params string[] lines) => string.Join("\n", lines.Select(Program.Run).Where(shown => shown.Length > 0));
    protected static string Get(string path) => Program.Run("get " + path);
    protected static bool Shown(string name) => GameObject.Find(name) != null;
}
