using UnityEngine;

namespace Leaderboard
{
	// ランキング1行分
	public class ScoreParamBase
	{
		public int Rank { get; set; }
		public string UserName { get; set; }
		public int ScorePoint { get; set; }

		public ScoreParamBase()
		{
			UserName = "";
		}
	}
}
