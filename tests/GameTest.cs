using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start command does, with a save folder of its own, and plays it
/// through the start's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected Session session;
    readonly StringWriter errors = new StringWriter();

    protected GameTest()
    {
        GooglePlayGames.PlayGamesPlatform.signInSucceeds = true;
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Finished;
        UnityEngine.Purchasing.PurchasingStore.SetPaid(false);
        Directory.CreateDirectory(dir);
        Console.SetError(errors);
        Start();
    }

    protected Master master => Scenes.master;
    protected UIHandler ui => Scenes.ui;
    protected string SavePath => Path.Combine(dir, "playerdata.xml");

    /// <summary>
    /// Starts (or restarts) the app and returns what it shows first.
    /// </summary>
    protected string Start()
    {
        Scenes.Start(dir);
        session = new Session();
        return session.Run("show");
    }

    /// <summary>
    /// Runs the commands and returns all that they printed, then what the engine logged.
    /// </summary>
    protected string Do(params string[] commands)
    {
        string shown = string.Concat(commands.Select(session.Run)) + errors;
        errors.GetStringBuilder().Clear();
        return shown;
    }

    /// <summary>
    /// Leaves the tutorial and gives the player cash, as a player who has played a while.
    /// </summary>
    protected void Playing(double cash = 0)
    {
        Do("click Skip");
        master.AddCash(cash);
    }

    protected GameObject Object(string name)
    {
        return Engine.Tree(Scenes.canvas.gameObject).First(g => g.name == name);
    }

    /// <summary>
    /// Moves the save's time stamp, as if the player had been away that long.
    /// </summary>
    protected void SavedAgo(TimeSpan ago)
    {
        string xml = File.ReadAllText(SavePath);
        int start = xml.IndexOf("<timeStamp>") + 11;
        xml = xml.Remove(start, xml.IndexOf("</timeStamp>") - start).Insert(start, (DateTime.UtcNow - ago).ToString("o"));
        File.WriteAllText(SavePath, xml);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }
}
