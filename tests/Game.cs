using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

// Runs the start (example/) in its own process and folder, as a player would: commands in, what it prints out.
public sealed class Game : IDisposable
{
    // The prefs key that the coin total is saved under.
    public const string Coins = "REQjHLZgKELONG";

    public readonly string Folder = Directory.CreateTempSubdirectory("game").FullName;
    public readonly Dictionary<string, string> Environment = new Dictionary<string, string>
    {
        ["TABLE_DB_URL"] = "http://127.0.0.1:9/",
        ["GAME_LOG_URL"] = "http://127.0.0.1:9/log",
        ["UNITY_SEED"] = "1",
    };

    // Commands that play one round with the auto-aim cheat (45 degrees, full power) up to the game-reward popup.
    public static readonly string[] Round = { "click AimingCheatButton", "click StartButton", "wait 1.5", "press", "wait 0.2", "release", "wait 40" };

    // Sets a saved pref before the next run, as an earlier session of the game would have left it.
    public void Set(string key, object value)
    {
        string path = Path.Combine(Folder, "playerprefs.json");
        JObject prefs = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        prefs[key] = new JObject { ["t"] = value is int ? "int" : value is float ? "float" : "string", ["v"] = JToken.FromObject(value) };
        File.WriteAllText(path, prefs.ToString());
    }

    public string Run(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = Folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.Environment["PLAYERPREFS_PATH"] = Path.Combine(Folder, "playerprefs.json");
        foreach (var pair in Environment) start.Environment[pair.Key] = pair.Value;
        using Process process = Process.Start(start);
        process.ErrorDataReceived += (s, e) => { };
        process.BeginErrorReadLine();
        var output = process.StandardOutput.ReadToEndAsync();
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        if (!process.WaitForExit(120000)) process.Kill();
        return output.Result;
    }

    // The value that the game saved under this prefs key, as text.
    public string Pref(string key)
    {
        JObject prefs = JObject.Parse(File.ReadAllText(Path.Combine(Folder, "playerprefs.json")));
        return prefs[key]?["v"]?.ToString();
    }

    // Every screen printed, in order, each as its lines.
    public static List<string[]> Screens(string output) => output.Split("--- screen ---\n").Skip(1)
        .Select(part => part.Split('\n').TakeWhile(l => l != "---").ToArray()).ToList();

    public static string[] LastScreen(string output) => Screens(output).Last();

    // A player who has seen the privacy notice and the boost tutorial, and played one earlier session.
    public static Game Returning()
    {
        Game game = new Game();
        game.Set("GDPR_SHOWN", 1);
        game.Set("lzkNzbIomy", 1);
        game.Set("LastLoginDateTime", "12/13/2026 01:00:00");
        return game;
    }

    public void Dispose() => Directory.Delete(Folder, true);
}
