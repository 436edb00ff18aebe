/*
 * Supplies the list reset, which moves all three paging cursors back to rank 1.
 */
using UnityEngine;
using Leaderboard;

namespace Leaderboard
{
    public partial class Controller : ControllerBase
    {
        override public void ResetLeaderBoardList(){
            DownloadTotalRank = 1;
            DownloadMyRank = 1;
            DownloadFriendRank = 1;
        }
    }
}
