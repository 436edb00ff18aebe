using UnityEngine;

/// <summary>
/// StatsController クラス
/// </summary>
public static class StatsController
{
	static StatsController(){
		// プラットフォーム依存クラス
		#if (UNITY_PS4)
			Impl = new StatsControllerImpl();
		#else
			Impl = null;
		#endif
	}

	//ステータス送信
	public static bool SendGameProgress(float value) {
		return Impl.SendGameProgress( value );
	}

	public static bool SendPlayCount() {
		return Impl.SendPlayCount();
	}

	public static bool SendEat4Ghosts() {
		return Impl.SendEat4Ghosts();
	}

	public static bool SendScore(ulong score) {
		return Impl.SendScore( score );
	}

	public static bool SendPerfectChallenge() {
		return Impl.SendPerfectChallenge();
	}

	public static bool SendCrush4Enemies() {
		return Impl.SendCrush4Enemies();
	}

	public static bool SendRichPresenceData( string presenceId ) {
		return Impl.SendRichPresenceData( presenceId );
	}

	public static void Create()
	{
		Impl = new StatsControllerImpl();
	}

	// 実体クラス StatsControllerImpl
	private static StatsControllerImpl Impl { get; set; }
}
