/*
 * Drives the player process through PlayerRun with command strings and checks the printed screens,
 * the log and the save files left behind. Shots builds the fire commands, Screens splits the
 * output into one screen per command, and Saved and Scores unwrap a save file with
 * SaveLoad.GetData. Each PlayerRun gets a new data folder, so a test's first Run starts with no
 * saves, while a second Run on the same PlayerRun loads what the first one wrote. The last test
 * skips the player and builds an AudioController in this process, calling its private methods by
 * reflection.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>The game scene's features, played in the player against the emulator stand-in.</summary>
public class GameTests
{
    // From the logo to the wait screen, then Submit starts a game.
    const string StartGame = PlayerRun.ToGame + ";Submit";
    // Three lives of 600 frames each: long enough for any game to end.
    const string ToGameOver = ";wait 1900";

    /// <summary>
    /// Each shot is a Shot command followed by two waited frames, so Shots(2) gives ";Shot;wait
    /// 2;Shot;wait 2"; the tests count 100 points per shot.
    /// </summary>
    static string Shots(int count)
    {
        return string.Concat(Enumerable.Repeat(";Shot;wait 2", count));
    }

    /// <summary>
    /// Splitting on the "== " screen header leaves any text printed before the first screen in
    /// element 0, which Skip(1) drops, so index 0 is the screen after the first command.
    /// </summary>
    static string[] Screens(string output)
    {
        return output.Split("== ").Skip(1).ToArray();
    }

    /// <summary>
    /// Passing false unwraps a framed file and returns null when the frame does not check out, so
    /// NotNull on the result means the file is intact.
    /// </summary>
    static byte[] Saved(PlayerRun run, string file, SaveLoad.eSaveFileType type)
    {
        return SaveLoad.GetData(File.ReadAllBytes(Path.Combine(run.DataPath, file)), false, type);
    }

    // The emulator's save memory in file01.bin: best round (int32), then the top 5 scores.
    static ulong[] Scores(PlayerRun run)
    {
        // The best round is an int32 at offset 0, and the five UInt64 scores start at byte 8:
        // score i sits at 8 + 8 * i, so the last one ends at byte 48.
        byte[] data = Saved(run, "file01.bin", SaveLoad.eSaveFileType.SAVEFILE_GAME);
        return Enumerable.Range(0, 5).Select(i => BitConverter.ToUInt64(data, 8 + 8 * i)).ToArray();
    }

    [Fact]
    public void SubmitStartsAGameAndShotScores()
    {
        var run = new PlayerRun();
        string output = run.Run(StartGame + Shots(2) + ToGameOver);

        string[] screens = Screens(output);
        // started is the number of commands in ToGame (5), so screens[4] is the wait screen after
        // its last wait and screens[5] is the screen after StartGame's Submit.
        int started = PlayerRun.ToGame.Split(';').Length;
        Assert.Contains("[IndicatorImage] game_play_indi_001", screens[started - 1]);
        Assert.Contains("[IndicatorImage] game_play_indi_003", screens[started]);
        // Two shots at 100 points each are uploaded as 200 once the game ends.
        Assert.Contains("score upload : 200", output);
        // After game over the last screen is back at the wait indicator.
        Assert.Contains("[IndicatorImage] game_play_indi_001", screens.Last());
    }

    [Fact]
    public void GameOverKeepsHighScoresAndBestRoundAcrossARestart()
    {
        var run = new PlayerRun();
        // Plays two games in one run, 12 shots and then 3 shots, giving 1200 and 300.
        run.Run(StartGame + Shots(12) + ToGameOver + ";Submit" + Shots(3) + ToGameOver);
        // The top five are kept in descending order, with zeros in the unused slots.
        Assert.Equal(new ulong[] { 1200, 300, 0, 0, 0 }, Scores(run));

        // This second Run uses the same data folder, so the first run's scores are loaded and the
        // new 100 goes into third place.
        string output = run.Run(StartGame + Shots(1) + ToGameOver);
        Assert.Contains("Arrival Round update 1 ", output);
        Assert.Equal(new ulong[] { 1200, 300, 100, 0, 0 }, Scores(run));
        // The int32 at offset 0 of the game save holds the best round, which is 1 here.
        Assert.Equal(1, BitConverter.ToInt32(Saved(run, "file01.bin", SaveLoad.eSaveFileType.SAVEFILE_GAME), 0));
    }

    [Fact]
    public void AnAchievementTheEmulatorRaisesIsUnlockedOnce()
    {
        var run = new PlayerRun();
        // Plays two games of 10 shots each in one run, so the condition that raises achievement 0
        // is met twice.
        string output = run.Run(StartGame + Shots(10) + ToGameOver + ";Submit" + Shots(10) + ToGameOver);

        // StartUnlock(0) must appear exactly once across both games.
        Assert.Single(Regex.Matches(output, @"StartUnlock\(0\)"));
        // Singleline lets .* span lines, so this checks the order: a successful SetAchievement,
        // then the stats-stored callback, then EndUnlock.
        Assert.Matches(new Regex("SetAchievement\\(0:Achievement_0\\) succeed.*OnUserStatsStored.*AchievementController.EndUnlock", RegexOptions.Singleline), output);
        // The unlock is written to the Steam data file under SteamDir.
        Assert.Contains("Achievement_0", File.ReadAllText(Path.Combine(run.SteamDir, "steam-data.txt")));
        // The second time the achievement comes up, it is reported as already unlocked instead of
        // being unlocked again.
        Assert.Contains("Achievement ID=0 is already unlocked", output);
    }

    [Fact]
    public void PauseStopsTheGameIndicatorTogglesAndFocusPauses()
    {
        var run = new PlayerRun();
        // StartGame is 6 commands, so after the skip below screens[j] is the screen after command
        // j + 7: Indicator, Pause, wait 1800, Pause, wait 2, Indicator, focus off, wait 2, focus
        // on, wait 2.
        string output = run.Run(StartGame + ";Indicator;Pause;wait 1800;Pause;wait 2;Indicator;focus off;wait 2;focus on;wait 2");

        string[] screens = Screens(output).Skip(PlayerRun.ToGame.Split(';').Length + 1).ToArray();
        // The first Indicator press hides the indicator.
        Assert.DoesNotContain("[IndicatorImage]", screens[0]);
        Assert.Contains("[PanelPause]", screens[1]);
        // The pause panel is still shown after 1800 paused frames.
        Assert.Contains("[PanelPause]", screens[2]);
        // The second Pause closes the panel.
        Assert.DoesNotContain("[PanelPause]", screens[3]);
        // 1800 frames is three lives' worth of time, so the absence of any upload shows the game
        // did not run while it was paused.
        Assert.DoesNotContain("score upload", output);
        // The settings file is unwrapped and indexed by the UserSettings.eCommon entry, so the
        // byte offset equals that enum value.
        Assert.Equal(1, Saved(run, "file11.bin", SaveLoad.eSaveFileType.SAVEFILE_SETTINGS)[(int)UserSettings.eCommon.isNotDisplayIndicators]);
        // The second Indicator press shows the indicator again.
        Assert.Contains("[IndicatorImage] game_play_indi_003", screens[5]);
        // Losing focus opens the pause panel, and screens[9] shows it still open after focus
        // returns.
        Assert.Contains("[PanelPause]", screens[7]);
        Assert.Contains("[PanelPause]", screens[9]);
    }

    [Fact]
    public void SuspendGameSavesTheRunningGameAndTheGameSceneResumesIt()
    {
        var run = new PlayerRun();
        // Eleven shots, then the pause menu, one item down, Submit, Horizontal -1 on the confirm
        // prompt and Submit again.
        string output = run.Run(StartGame + Shots(11) + ";wait 30;Pause;wait 30;Vertical -1;wait 10;Submit;wait 10;Horizontal -1;wait 5;Submit;wait 60");

        // The run ends back at SceneTop after the game is suspended.
        Assert.StartsWith("== SceneTop", PlayerRun.LastScreen(output));
        Assert.Contains("Open ConfirmError SUSPENDFILE_EXISTS", output);
        byte[] suspend = Saved(run, "file21.bin", SaveLoad.eSaveFileType.SAVEFILE_SUSPEND);
        // The suspend file holds the emulator state, AccessGetStateSize bytes long, followed by an
        // int32 that is expected to be 1.
        Assert.Equal(1, BitConverter.ToInt32(suspend, (int)DllInterface.AccessGetStateSize()));

        // A second run on the same data goes from the logo back into the suspended game, then
        // plays one more shot to game over.
        output = run.Run("wait 200;Submit;wait 60;Submit;wait 60;Submit;wait 60" + Shots(1) + ToGameOver);
        Assert.Contains("[IndicatorImage] game_play_indi_003", output);
        // Resuming the game removes the suspend file.
        Assert.False(File.Exists(Path.Combine(run.DataPath, "file21.bin")));
        // 11 resumed shots plus 1 more, at 100 each, give the top score of 1200.
        Assert.Equal(1200UL, Scores(run)[0]);
    }

    [Theory]
    [InlineData("file11.bin", SaveLoad.eSaveFileType.SAVEFILE_SETTINGS, false)]
    [InlineData("file01.bin", SaveLoad.eSaveFileType.SAVEFILE_GAME, false)]
    [InlineData("file21.bin", SaveLoad.eSaveFileType.SAVEFILE_SUSPEND, false)]
    [InlineData("file11.bin", SaveLoad.eSaveFileType.SAVEFILE_SETTINGS, true)]
    [InlineData("file01.bin", SaveLoad.eSaveFileType.SAVEFILE_GAME, true)]
    [InlineData("file21.bin", SaveLoad.eSaveFileType.SAVEFILE_SUSPEND, true)]
    public void ABrokenSaveIsReplacedAndMissingOnesAreCreated(string file, SaveLoad.eSaveFileType type, bool isShort)
    {
        var run = new PlayerRun();
        // Frames 64 zero bytes as a valid file of the given type, then breaks it either by cutting
        // it to 10 bytes or by flipping one bit at byte 30.
        byte[] bytes = SaveLoad.GetData(new byte[64], true, type);
        if (isShort) bytes = bytes.Take(10).ToArray();
        else bytes[30] ^= 0x10;
        Directory.CreateDirectory(run.DataPath);
        File.WriteAllBytes(Path.Combine(run.DataPath, file), bytes);

        // Four Submit presses, each followed by 60 frames, click through the error popups.
        string output = run.Run(PlayerRun.ToGame + string.Concat(Enumerable.Repeat(";Submit;wait 60", 4)));

        int broken = output.IndexOf("Open ConfirmError BROKEN_SAVEDATA1");
        Assert.True(broken >= 0);
        // The second broken-save popup must come after the first.
        Assert.True(output.IndexOf("Open ConfirmError BROKEN_SAVEDATA2") > broken);
        // Afterwards the game and settings files unwrap cleanly, whichever file was broken, and
        // the suspend file is gone.
        Assert.NotNull(Saved(run, "file01.bin", SaveLoad.eSaveFileType.SAVEFILE_GAME));
        Assert.NotNull(Saved(run, "file11.bin", SaveLoad.eSaveFileType.SAVEFILE_SETTINGS));
        Assert.False(File.Exists(Path.Combine(run.DataPath, "file21.bin")));
    }

    [Fact]
    public void EmulatorSoundComesOutOfOnAudioFilterReadUnlessMuted()
    {
        // The object is built with AudioController and AudioSource, so the controller can find its
        // source on the same GameObject.
        var quad = new GameObject("ArcadeScreenQuad", typeof(AudioController), typeof(AudioSource));
        AudioController audio = quad.GetComponent<AudioController>();
        float[] Block()
        {
            // One 1/60 s block at 48000 Hz in stereo: 48000 / 60 = 800 frames times 2 channels
            // gives 1600 floats.
            float[] block = new float[48000 / 60 * 2];
            audio.UpdateAudio(1.0f / 60.0f);
            // OnAudioFilterRead is private, so it is called by reflection with the block and a
            // channel count of 2, as an audio thread would call it.
            typeof(AudioController).GetMethod("OnAudioFilterRead", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(audio, new object[] { block, 2 });
            return block;
        }
        try
        {
            // Nothing calls Awake here, so it is invoked by hand before the emulator is
            // initialized and the sound test is started.
            typeof(AudioController).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(audio, null);
            DllInterface.AccessInitialize();
            DllInterface.AccessSetSoundTestPlay(0);
            audio.SetEnableStream();

            // The loudest sample in the block is expected to be 4000 out of 32768.
            Assert.Equal(4000 / 32768.0f, Block().Max());
            audio.SetMute(true);
            // When muted, the filter writes zeros into every sample of the block.
            Assert.All(Block(), v => Assert.Equal(0.0f, v));
        }
        finally
        {
            // The sound test is stopped and the quad destroyed even when an assert fails, so no
            // sound or object is left over for later tests.
            DllInterface.AccessSetSoundTestStop();
            UnityEngine.Object.Destroy(quad);
        }
    }
}
