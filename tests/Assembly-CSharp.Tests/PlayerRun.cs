/*
 * Starts Player.dll with dotnet in the test output folder and feeds it commands on standard input,
 * one per line, with ';' in the command string standing for a line break. The environment points
 * the player's persistent data, Steam data folder, Steam user and offline flag at this instance's
 * values. Standard input is closed after writing, so the player reaches end of input after the
 * last command, and the run must finish within 120 seconds. DataPath is fixed for each instance,
 * so repeated Run calls share saves, and SteamDir can be set to another run's folder so that two
 * players share one Steam store.
 */
using System.Diagnostics;

/// <summary>Runs the player in its own process with typed commands, as a person would.</summary>
public class PlayerRun
{
    /// <summary>
    /// Each instance gets a new temp folder name; "N" formats the GUID as 32 hex digits. The folder
    /// itself is not created here.
    /// </summary>
    public string DataPath { get; } = Path.Combine(Path.GetTempPath(), "agstest-" + Guid.NewGuid().ToString("N"));
    public string SteamDir { get; set; }
    public string User { get; set; } = "Ann";
    public bool Offline { get; set; }

    public PlayerRun()
    {
        // By default the Steam data lives inside this run's data folder, so two runs share nothing
        // unless SteamDir is set.
        SteamDir = Path.Combine(DataPath, "steam");
    }

    public string Run(string commands, string scene = null)
    {
        // A scene name, when given, is passed as the player's first argument after Player.dll.
        var start = new ProcessStartInfo("dotnet", "Player.dll" + (scene != null ? " " + scene : ""))
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.Environment["UNITY_PERSISTENT_DATA_PATH"] = DataPath;
        start.Environment["STEAM_DATA_DIR"] = SteamDir;
        start.Environment["STEAM_USER"] = User;
        if (Offline) start.Environment["STEAM_OFFLINE"] = "1";
        using var process = Process.Start(start);
        // Reading starts before any input is written, so the child process cannot block on a full
        // output pipe while the test is still writing.
        var output = process.StandardOutput.ReadToEndAsync();
        process.StandardInput.Write(commands.Replace(";", "\n") + "\n");
        process.StandardInput.Close();
        // The test fails if the process is still running after 120 seconds.
        Assert.True(process.WaitForExit(120000), "player did not stop");
        return output.Result;
    }

    /// <summary>The last screen printed.</summary>
    public static string LastScreen(string output)
    {
        // Returns the text from the last "== " header to the end; output with no header makes
        // LastIndexOf return -1 and Substring throw.
        return output.Substring(output.LastIndexOf("== "));
    }

    /// <summary>From the logo to the game scene's wait screen.</summary>
    public const string ToGame = "wait 200;Submit;wait 100;Submit;wait 100";
}
