/*
 * Drives the leaderboard Controller and ProfileManager in this process against the file-based
 * Steam data. SignIn points STEAM_DATA_DIR at a new folder, signs in as Ann, creates the net
 * system and initializes the profile. Finish alternates net-system and controller updates for up
 * to 20 rounds and then requires the controller to be idle. SteamBoard.Seed writes other players'
 * scores into the data file so that paging can be checked at known ranks.
 */
using Leaderboard;
using Steamworks;

/// <summary>The Steam classes driven in this process against the stand-in; the signed-in user is Ann.</summary>
public class SteamLeaderboardTests
{
    static string SignIn()
    {
        string dir = Path.Combine(Path.GetTempPath(), "agstest-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("STEAM_DATA_DIR", dir);
        Environment.SetEnvironmentVariable("STEAM_USER", "Ann");
        CommonSceneNetwork.CreateNetSystem();
        ProfileManager.Initialize();
        // One Update after Initialize is enough for the name and ids to be read by the next test.
        ProfileManager.Update();
        return dir;
    }

    static void Finish(Controller board)
    {
        // Each round updates the net system first, so an answer it delivers is seen by the
        // controller's update in the same round.
        for (int i = 0; i < 20 && board.IsWorking(); i++)
        {
            CommonSceneNetwork.GetNetSystem().Update();
            board.Update();
        }
        Assert.False(board.IsWorking());
    }

    static string Ranks(List<ScoreParam> list)
    {
        // Gives the first and last rank of a page as "a..b", e.g. "16..30"; an empty list throws.
        return list[0].Rank + ".." + list[list.Count - 1].Rank;
    }

    /// <summary>An answer that takes longer than this controller waits.</summary>
    class ImpatientController : Controller
    {
        /// <summary>
        /// A 1 ms timeout, so any answer that takes longer ends in API_TIMEOUT.
        /// </summary>
        public ImpatientController() { TimeoutMSec = 1; }
    }

    [Fact]
    public void ProfileManagerCarriesTheSteamNameAndId()
    {
        SignIn();
        CSteamID me = SteamUser.GetSteamID();
        Assert.True(CommonSceneNetwork.IsSignedIn());
        Assert.Equal("Ann", ProfileManager.GetCurrentName());
        Assert.Equal(me.m_SteamID.ToString(), ProfileManager.GetCurrentNetId());
        Assert.Equal((ulong)me.GetAccountID().m_AccountID, ProfileManager.GetCurrentId());
    }

    [Fact]
    public void SteamLanguagePicksTheTextureFolder()
    {
        SignIn();
        Environment.SetEnvironmentVariable("STEAM_LANGUAGE", "japanese");
        try
        {
            Assert.Equal("J/", Language.GetDirectory());
        }
        finally
        {
            Environment.SetEnvironmentVariable("STEAM_LANGUAGE", null);
        }
    }

    [Fact]
    public void RankPagingRulesOfTotalMyAndFriendViews()
    {
        // 20 players above Ann and 19 below: Ann is rank 21 of 40.
        SteamBoard.Seed(SignIn(), 20, 19);
        var board = new Controller();
        // Ann's score has to be uploaded first, so that she has a rank for the My and Friend
        // views.
        board.StartUploadPoint(0, SteamBoard.AnnScore);
        Finish(board);

        string Page(Action<int, int> start, List<ScoreParam> list, int page)
        {
            // The controller's page argument is a step: 0 goes back to the first page (or, in My
            // and Friend, to Ann's page), and 1 or -1 moves one page.
            start(0, page);
            Finish(board);
            return Ranks(list);
        }
        string Total(int page) { return Page(board.StartDownloadTotalRankingList, board.TotalRankingList, page); }
        string My(int page) { return Page(board.StartDownloadMyRankingList, board.MyRankingList, page); }
        string Friend(int page) { return Page(board.StartDownloadFriendRankingList, board.FriendRankingList, page); }

        // Pages hold 15 rows: 1..15, 16..30, then the last 31..40; stepping back from the first
        // page stays on 1..15.
        Assert.Equal(new[] { "1..15", "16..30", "31..40", "16..30", "1..15", "1..15" },
            new[] { Total(0), Total(1), Total(1), Total(-1), Total(-1), Total(-1) });

        // My and friend start on the page that has Ann in its middle row.
        Assert.Equal("14..28", My(0));
        Assert.Equal(21, board.MyRank);
        Assert.Equal("Ann", board.MyRankingList[7].UserName);
        // Stepping back from 14..28 gives 1..15, not -1..13, and 0 returns to Ann's page.
        Assert.Equal(new[] { "29..40", "14..28", "1..15", "14..28" }, new[] { My(1), My(-1), My(-1), My(0) });

        Assert.Equal("14..28", Friend(0));
        Assert.Equal("Ann", board.FriendRankingList[7].UserName);
        Assert.Equal(new[] { "29..40", "14..28", "1..15" }, new[] { Friend(1), Friend(-1), Friend(-1) });
    }

    [Fact]
    public void UploadKeepsTheBestScoreAndReportsItsErrors()
    {
        SignIn();
        var board = new Controller();
        // 500 is uploaded first and 300 after it; the lower score still reports OK.
        board.StartUploadPoint(0, 500);
        Finish(board);
        board.StartUploadPoint(0, 300);
        Finish(board);
        Assert.Equal(ControllerBase.ErrorId.OK, board.ErrorCode);

        // A board id of 3 is rejected with INVALID_BOARD_ID.
        board.StartUploadPoint(3, 900);
        Finish(board);
        Assert.Equal(ControllerBase.ErrorId.INVALID_BOARD_ID, board.ErrorCode);

        var impatient = new ImpatientController();
        impatient.StartUploadPoint(0, 900);
        for (int i = 0; i < 20 && impatient.IsWorking(); i++)
        {
            // Sleeping 5 ms between updates lets the 1 ms timeout pass before the answer is taken.
            Thread.Sleep(5);
            impatient.Update();
        }
        Assert.Equal(ControllerBase.ErrorId.API_TIMEOUT, impatient.ErrorCode);

        board.StartDownloadTotalRankingList(0, 0);
        Finish(board);
        // The board holds one entry with 500, so the later, lower upload did not replace the best.
        Assert.Equal(500, Assert.Single(board.TotalRankingList).ScorePoint);
    }
}

/// <summary>Other players' scores written into the Steam stand-in's data file (its format is in stubs/Steamworks/SteamClient.cs).</summary>
static class SteamBoard
{
    public const int AnnScore = 200;

    public static void Seed(string steamDir, int above, int below)
    {
        var lines = new List<string>();
        for (int i = 1; i <= above + below; i++)
        {
            ulong id = 76561190000000000ul + (ulong)i;
            // Players above Ann get 200 + (above + 1 - i) * 10 and those below get 200 - (i -
            // above) * 5; with 20 and 19 that gives 410 down to 210, then 195 down to 105, so
            // Ann's 200 is rank 21 of 40.
            int score = i <= above ? AnnScore + (above + 1 - i) * 10 : AnnScore - (i - above) * 5;
            // Each player is written as a tab-separated user line with id and name, followed by a
            // score line for the board named Score.
            lines.Add("user\t" + id + "\tU" + i.ToString("00"));
            lines.Add("score\tScore\t" + id + "\t" + score + "\t" + i + "\t");
        }
        Directory.CreateDirectory(steamDir);
        File.WriteAllLines(Path.Combine(steamDir, "steam-data.txt"), lines);
    }
}
