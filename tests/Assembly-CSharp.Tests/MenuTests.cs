/// <summary>The pause menu's item kinds, tried in the running game scene.</summary>
public class MenuTests
{
    /// <summary>
    /// Opens the pause menu from the wait screen and waits 30 frames for it to appear.
    /// </summary>
    const string Menu = PlayerRun.ToGame + ";Pause;wait 30";

    static string Down(int n)
    {
        // Down(2) gives ";Vertical -1;wait 3;Vertical -1;wait 3", moving the cursor two items
        // down.
        return string.Concat(Enumerable.Repeat(";Vertical -1;wait 3", n));
    }

    static string Open(int item)
    {
        // Item numbers count from the top, so Open(0) just presses Submit on the first item.
        return Down(item) + ";Submit;wait 30";
    }

    static bool Shows(string screen, string image)
    {
        // Requires the image name to end the printed line after "] ", so a name does not match a
        // longer one that starts with it.
        return screen.Contains("] " + image + "\n");
    }

    [Fact]
    public void LinkOpensGoesBackClosesAndRefusesWhenDisabled()
    {
        var run = new PlayerRun();
        // After splitting on "== ", screens[^k] is the screen after the k-th command from the end,
        // counting the final wait as the first.
        string[] screens = run.Run(PlayerRun.ToGame + ";Submit;wait 5;Pause;wait 30" + Open(3) + ";Cancel;wait 30"
            + Down(1) + ";Submit;wait 30;Submit;wait 30;Cancel;wait 30").Split("== ");

        Assert.Contains(screens, s => Shows(s, "game_opti_titl_002"));
        // screens[^5] is the screen 30 frames after the first of the last two Submits, where the
        // disabled item shows its confirm text.
        Assert.Contains("[ConfirmText] game_n_indi_001", screens[^5]);
        // screens[^3] is the screen after the second Submit and its wait, back at the pause title.
        Assert.True(Shows(screens[^3], "game_paus_titl_001"));
        // The final Cancel closes the pause panel.
        Assert.DoesNotContain("[PanelPause]", screens[^1]);
    }

    [Fact]
    public void SelectChangesUserSettingsThatReachTheBoard()
    {
        // Opens item 2, moves its first option right, then moves one row down and that option
        // left.
        string output = new PlayerRun().Run(Menu + Open(2) + ";Horizontal 1;wait 3" + Down(1) + ";Horizontal -1;wait 3");

        // "[Release_1]" log lines show the values handed to the board, one per changed option.
        Assert.Contains("[Release_1] audio filter 1", output);
        Assert.Contains("[Release_1] reverb time 3", output);
        // The last screen shows the first option's new image.
        Assert.Contains("[Select0] game_sele_soundQuality_01", PlayerRun.LastScreen(output));
    }

    [Fact]
    public void DipSwitchSelectSendsTheListAndLivesSwitchesExtend()
    {
        // Opens item 4, then moves its second row right twice.
        string output = new PlayerRun().Run(Menu + Open(4) + Down(1) + ";Horizontal 1;wait 3;Horizontal 1;wait 3");

        // The changed dip switch sends the whole settings list in one line.
        Assert.Contains("[Release_1] game settings 1 11 13", output);
        string screen = PlayerRun.LastScreen(output);
        // Changing the lives switch also changes the extend row shown in the first select.
        Assert.Contains("[Select0] game_sele_Extend_5lives_01", screen);
        Assert.Contains("[Select1] game_sele_Lives_03", screen);
    }

    [Fact]
    public void SoundTestPlaysOnSubmitAndEndsWithThePage()
    {
        // Opens item 2 and then that page's item 4, moves right once, plays the sound with Submit
        // and leaves with Cancel.
        string output = new PlayerRun().Run(Menu + Open(2) + Open(4) + ";Horizontal 1;wait 3;Submit;wait 3;Cancel;wait 30");

        Assert.Contains("NumberText: \"2\"", output);
        Assert.Contains("[Release_1] sound test play 1", output);
        // The stop must be logged before a later game settings line, so leaving the page ends the
        // sound test.
        Assert.Matches("sound test stop 1(.|\n)*game settings", output);
    }

    [Fact]
    public void ScreenMovesRotatesAndResetsTheArcadeScreen()
    {
        string[] screens = new PlayerRun().Run(Menu + Open(1) + Open(2)
            + ";ScreenPosX 1;wait 2;ScreenRot;wait 2;ScreenSubmit;wait 2;ScreenDefault;wait 2").Split("== ");

        // screens[^3] is the screen after ScreenSubmit and its wait: the quad is moved by 1 and
        // turned to 180, and the background changes with it.
        Assert.Contains("[ArcadeScreenQuad] position (1, 0) scale (1024, 1024) rotation 180", screens[^3]);
        Assert.Contains("[BG1] game_n_bg_002_tate", screens[^3]);
        // After ScreenDefault the position and rotation are back to 0 and 90, with the other
        // background image.
        Assert.Contains("[ArcadeScreenQuad] position (0, 0) scale (1024, 1024) rotation 90", screens[^1]);
        Assert.Contains("[BG0] game_n_bg_001_yoko", screens[^1]);
    }

    [Fact]
    public void PicturePagesAndStopsAtTheEnds()
    {
        // Opens item 5 and its item 0, then presses left once and right four times, each followed
        // by a 3-frame wait.
        string[] screens = new PlayerRun().Run(Menu + Open(5) + Open(0)
            + ";Horizontal -1;wait 3;Horizontal 1;wait 3;Horizontal 1;wait 3;Horizontal 1;wait 3;Horizontal 1;wait 3").Split("== ");

        // screens[^9] follows the left press and its wait: the page stays on the first picture.
        Assert.Contains("[Picture] game_howt_expl_001", screens[^9]);
        Assert.Contains("[Picture] game_howt_expl_002", screens[^7]);
        Assert.Contains("[Picture] game_howt_expl_004", screens[^3]);
        // screens[^1] follows the fourth right press: the page stays on the last picture, 004.
        Assert.Contains("[Picture] game_howt_expl_004", screens[^1]);
    }

    [Fact]
    public void ExecAsksFirstAndActsOnYesOnly()
    {
        var run = new PlayerRun();
        // Opens item 7, cancels the confirm on one row, then on another row moves to the yes
        // answer and submits it.
        string commands = Menu + Open(7) + Down(1) + ";Submit;wait 5;Cancel;wait 30" + Down(2) + ";Submit;wait 5;Horizontal -1;wait 3;Submit;wait 30;wait 30";
        string output = run.Run(commands);

        Assert.Contains("[Confirm2Text] game_opti_conf_001", output);
        // Cancelling the first confirm must not run the reset.
        Assert.DoesNotContain("in ResetScores", output);
        Assert.Contains("[Confirm2Text] game_paus_conf_004", output);
        // The Ok decision is followed by a save result of 0.
        Assert.Matches("decide : Ok(.|\n)*SetSaveResult : 0", output);
        Assert.Equal(commands.Split(';').Length - 1, output.Split("== ").Length - 1);
    }

    [Fact]
    public void DefaultSoundActsAtOnceAndRefreshesTheOptions()
    {
        // Changes sound quality, then goes down to the default-sound row and submits it.
        string output = new PlayerRun().Run(Menu + Open(2) + ";Horizontal 1;wait 3" + Down(5) + ";Submit;wait 30");

        Assert.Contains("[Select0] game_sele_soundQuality_01", output);
        // The default is applied at once with no confirm step, and the last screen shows the
        // option back at 00.
        Assert.Contains("[Select0] game_sele_soundQuality_00", PlayerRun.LastScreen(output));
        Assert.Matches("audio filter 1(.|\n)*audio filter 0", output);
    }

    [Fact]
    public void SelectRoundStartsAtAChosenRoundUpToTheBestReached()
    {
        // 21 shots, each followed by one waited frame.
        string shots = string.Concat(Enumerable.Repeat(";Shot;wait 1", 21));
        // After game over, opens item 4 of the pause menu, goes to its round row, raises the
        // round, backs out, starts, and lowers the round before the start.
        string output = new PlayerRun().Run(PlayerRun.ToGame + ";Submit;wait 2" + shots + ";wait 1900;Pause;wait 30" + Open(4) + Down(4)
            + ";Horizontal 1;wait 3;Cancel;wait 30;Cancel;wait 30;Submit;wait 30;Submit;wait 30;Horizontal -1;wait 3;Submit;wait 30");

        // The round selector shows 3 and 2 along the way.
        Assert.Contains("NumberText: \"3\"", output);
        Assert.Contains("NumberText: \"2\"", output);
        // The game then starts at the round chosen last.
        Assert.Contains("[Release_1] game start at round 2", output);
    }

    [Fact]
    public void SettingsChangedInTheMenuAreBackAfterARestart()
    {
        var run = new PlayerRun();
        // Changes item 1's first option, then backs out of both the page and the menu.
        run.Run(Menu + Open(1) + ";Horizontal 1;wait 3;Cancel;wait 30;Cancel;wait 30");
        // A second run on the same data folder goes only to the wait screen, so the changed
        // background can only come from the saved settings.
        string screen = PlayerRun.LastScreen(run.Run(PlayerRun.ToGame));

        Assert.Contains("[BG1] game_n_bg_002_yoko", screen);
    }
}
