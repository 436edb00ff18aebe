/*
 * Contract for leaderboards. Start-prefixed calls upload a point to a board, or download ranked
 * lists by board id and by rank or page, covering all players, the player's own ranking and
 * friends. IsWorking and Update follow their progress.
 */
using UnityEngine;

//比較的規模の大きい構成なので継承元はMonoBehaviourではなくobject
//ILの実装でもよかったがListに制約を課せない上流が3.5までしか使えないから
//interfaceで一本化
namespace Leaderboard
{
	public interface IController
	{
		bool IsWorking();
		
		void ResetLeaderBoardList();
	
		void Update();
		
		void StartInitialize();
	
		void StartUploadPoint(int boardId, int point);
	
		void StartDownloadList(int boardId, int rank);
	
		void StartDownloadFriendList(int boardId, int rank);
	
		void StartDownloadTotalRankingList(int boardId, int page);
	
		void StartDownloadMyRankingList(int boardId, int page);
	
		void StartDownloadFriendRankingList(int boardId, int page);
	
		void StartOpenUserProfileGui(ref ScoreParam param);

		void Cancel();
	}
}
