/*
 * Runs the player as Steam users through PlayerRun; giving two runs the same SteamDir lets both
 * users' scores meet on one board. Play builds one game from the wait screen to game over, and
 * OpenLeaderboard goes six items down the pause menu and enters. Screens splits the output on
 * "\n== " so that index i is the screen after command i, and Count gives the number of commands in
 * a string, so screens[Count(prefix)] is the screen after the prefix's last command. Rows turns a
 * screen's leaderboard texts into "rank name score" rows for comparison.
 */
using System.Text.RegularExpressions;

/// <summary>The Steam features tried in the player, each run in its own process.</summary>
public class SteamPlayerTests
{
    /// <summary>From the wait screen: a game with that many fire presses (100 points each), to game over.</summary>
    static string Play(int shots)
    {
        return ";Submit" + string.Concat(Enumerable.Repeat(";Shot;wait 3", shots)) + ";wait 1900";
    }

    /// <summary>At the wait screen: the pause menu, down to its Leaderboard item, in.</summary>
    const string OpenLeaderboard = ";Pause;wait 30;Vertical -1;wait 10;Vertical -1;wait 10;Vertical -1;wait 10"
        + ";Vertical -1;wait 10;Vertical -1;wait 10;Vertical -1;wait 10;Submit;wait 60";

    /// <summary>The screen printed after each command (index 1 = the first command).</summary>
    static string[] Screens(string output)
    {
        // There is no Skip here, unlike the split in GameTests: element 0 is the text before the
        // first screen.
        return output.Split("\n== ");
    }

    /// <summary>The leaderboard rows on a screen: "rank name score" each.</summary>
    static string Rows(string screen)
    {
        // Takes each button's Rank, Name and Score texts in printed order; six texts "1", "Bob",
        // "300", "2", "Ann", "200" become "1 Bob 300, 2 Ann 200". This depends on each button
        // printing all three texts.
        var texts = Regex.Matches(screen, "LeaderboardButton\\d+/(?:Rank|Name|Score): \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();
        return string.Join(", ", texts.Chunk(3).Select(row => string.Join(" ", row)));
    }

    static int Count(string commands)
    {
        // Counts commands, not screens: "a;b;c" gives 3.
        return commands.Split(';').Length;
    }

    [Fact]
    public void TwoUsersMeetOnTheBoardInTotalMyAndFriendViews()
    {
        var ann = new PlayerRun { User = "Ann" };
        ann.Run(PlayerRun.ToGame + Play(2));
        // Bob has his own save folder but Ann's Steam data, so he sees her 200 on the board.
        var bob = new PlayerRun { User = "Bob", SteamDir = ann.SteamDir };
        string open = PlayerRun.ToGame + Play(3) + OpenLeaderboard;
        // Two GenreR presses switch to the My view and then the Friend view; Vertical -1 moves to
        // Ann's row and Submit opens her profile.
        string output = bob.Run(open + ";LeaderboardGenreR;wait 60;LeaderboardGenreR;wait 60;Vertical -1;Submit;wait 30");

        Assert.Contains("AccountText: \"Bob\"", output);
        string[] screens = Screens(output);
        int total = Count(open);
        // screens[total] is the Total view, and total + 2 and total + 4 are the screens 60 frames
        // after each genre switch.
        Assert.Equal("1 Bob 300, 2 Ann 200", Rows(screens[total]));
        Assert.Equal("1 Bob 300, 2 Ann 200", Rows(screens[total + 2]));
        Assert.Equal("1 Bob 300, 2 Ann 200", Rows(screens[total + 4]));
        Assert.Contains("[Steam overlay] profile of Ann", output);
    }

    [Fact]
    public void LeaderboardItemPagesWithLeftAndRight()
    {
        var run = new PlayerRun { User = "Ann" };
        // Twenty players rank above Ann, with scores 410 down to 210, and Ann has no score of her
        // own.
        SteamBoard.Seed(run.SteamDir, 20, 0);
        string open = PlayerRun.ToGame + OpenLeaderboard;
        // Last: back out, in again, and out in the first frame the page takes input, while its download is pending.
        string output = run.Run(open + ";Horizontal 1;wait 60;Horizontal 1;wait 60;Horizontal -1;wait 60;Cancel;wait 30;Submit;wait 6;Cancel;wait 30");
        string[] screens = Screens(output);
        int first = Count(open);

        Assert.StartsWith("1 U01 ", Rows(screens[first]));
        Assert.StartsWith("16 U16 ", Rows(screens[first + 2]));
        // The second page holds ranks 16 to 20, the last one with 200 + 1 * 10 = 210.
        Assert.EndsWith("20 U20 210", Rows(screens[first + 2]));
        // A second right press on the last page leaves the rows unchanged.
        Assert.Equal(Rows(screens[first + 2]), Rows(screens[first + 4]));
        // Left goes back to the first page.
        Assert.Equal(Rows(screens[first]), Rows(screens[first + 6]));
        Assert.DoesNotContain("Exception", output);
        // No rank cursor on the last screen means the leaderboard page closed even though its
        // download had not finished.
        Assert.DoesNotContain("LeaderboardCursorRank", PlayerRun.LastScreen(output));
    }

    [Fact]
    public void OfflineGameRunsAsGuestWithTheCodesPopups()
    {
        // Offline mode sets STEAM_OFFLINE, so the player runs as Guest.
        var run = new PlayerRun { Offline = true };
        string play = PlayerRun.ToGame + Play(2);
        string output = run.Run(play + ";Cancel;wait 30" + OpenLeaderboard);

        Assert.Contains("AccountText: \"Guest\"", output);
        // The screen after game over shows the ranking confirm text, since the score cannot be
        // uploaded.
        Assert.Contains("[Confirm2Text] game_rank_conf_004", Screens(output)[Count(play)]);
        Assert.Contains("Open ConfirmError LEADERBOARD_NOTSIGNEDIN", output);
        // The leaderboard reports not-signed-in and shows no rows.
        Assert.DoesNotContain("LeaderboardButton", PlayerRun.LastScreen(output));
    }

    [Fact]
    public void NetDebugButtonsDriveTheSteamControllers()
    {
        var run = new PlayerRun { User = "Ann" };
        // Runs the NetDebug scene by passing its name as the player's argument, and presses its
        // buttons by name with click commands.
        string output = run.Run("click AddRankingPoint many;click StartInitAchivement;wait 2;click UnlockAchievement;wait 5;click StartInitLeaderboard;wait 2"
            + ";click AddRankingPoint 150;click StartUploadRankPoint;wait 5"
            + ";click StartDownloadTotalRankingList;wait 5;click StartDownloadMyRankingList;wait 5;click StartDownloadFriendRankingList;wait 5"
            + ";click AddDownloadTotalRankingPage 1;click StartDownloadTotalRankingList;wait 5"
            + ";click AddUploadPresenceId 1;click StartUploadPresence;wait 2;click SendScore;click ResetAchivement", "NetDebug");

        Assert.Contains("click AddRankingPoint: ", output);
        Assert.Contains("OnUserStatsStored", output);
        // The three downloads of page 0 each list Ann at rank 1 with 250 points; the page 1
        // download asks for ranks 16 to 30 instead.
        Assert.Equal(3, Regex.Matches(output, "\\(1\\) name=Ann points=250").Count);
        Assert.Contains("start=16 end=30", output);
        string screen = PlayerRun.LastScreen(output);
        Assert.Contains("NetDebug/RankingPoint: \"Points:250\"", screen);
        Assert.Contains("NetDebug/TotalRankingPage: \"Page:1\"", screen);
        Assert.Contains("NetDebug/PresenceId: \"ID:1\"", screen);
        // After ResetAchivement the Steam data file holds no achievement entry.
        Assert.DoesNotContain("achievement", File.ReadAllText(Path.Combine(run.SteamDir, "steam-data.txt")));
    }
}
