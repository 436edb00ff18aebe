// Stand-in for Steamworks.NET: the handle/ID types, enums, callback structs and the
// CallResult<T>/Callback<T> dispatch, plus Steamworks.NET's SteamManager (global namespace).
// Only the members the project calls; results are queued by SteamClient.cs and delivered
// by SteamAPI.RunCallbacks().
using System;
using System.Collections.Generic;

// Steamworks.NET's SteamManager is a MonoBehaviour that nobody creates here; only its flag is read.
public static class SteamManager
{
	public static bool Initialized { get; internal set; }
}

namespace Steamworks
{
	public enum EResult
	{
		k_EResultOK = 1,
		k_EResultFail = 2,
	}

	public enum ELeaderboardDataRequest
	{
		k_ELeaderboardDataRequestGlobal = 0,
		k_ELeaderboardDataRequestGlobalAroundUser = 1,
		k_ELeaderboardDataRequestFriends = 2,
	}

	public enum ELeaderboardUploadScoreMethod
	{
		k_ELeaderboardUploadScoreMethodNone = 0,
		k_ELeaderboardUploadScoreMethodKeepBest = 1,
		k_ELeaderboardUploadScoreMethodForceUpdate = 2,
	}

	public struct AccountID_t
	{
		public uint m_AccountID;
		public AccountID_t(uint value) { m_AccountID = value; }
		public override string ToString() { return m_AccountID.ToString(); }
	}

	public struct CSteamID : IEquatable<CSteamID>
	{
		public static readonly CSteamID Nil = new CSteamID();
		public ulong m_SteamID;
		public CSteamID(ulong ulSteamID) { m_SteamID = ulSteamID; }
		public AccountID_t GetAccountID() { return new AccountID_t((uint)(m_SteamID & 0xFFFFFFFFul)); }
		public override string ToString() { return m_SteamID.ToString(); }
		public override bool Equals(object other) { return other is CSteamID && this == (CSteamID)other; }
		public bool Equals(CSteamID other) { return m_SteamID == other.m_SteamID; }
		public override int GetHashCode() { return m_SteamID.GetHashCode(); }
		public static bool operator ==(CSteamID x, CSteamID y) { return x.m_SteamID == y.m_SteamID; }
		public static bool operator !=(CSteamID x, CSteamID y) { return !(x == y); }
	}

	public struct SteamAPICall_t : IEquatable<SteamAPICall_t>
	{
		public static readonly SteamAPICall_t Invalid = new SteamAPICall_t(0x0);
		public ulong m_SteamAPICall;
		public SteamAPICall_t(ulong value) { m_SteamAPICall = value; }
		public override string ToString() { return m_SteamAPICall.ToString(); }
		// As in Steamworks.NET: only another SteamAPICall_t can be equal (Equals(0) is false).
		public override bool Equals(object other) { return other is SteamAPICall_t && this == (SteamAPICall_t)other; }
		public bool Equals(SteamAPICall_t other) { return m_SteamAPICall == other.m_SteamAPICall; }
		public override int GetHashCode() { return m_SteamAPICall.GetHashCode(); }
		public static bool operator ==(SteamAPICall_t x, SteamAPICall_t y) { return x.m_SteamAPICall == y.m_SteamAPICall; }
		public static bool operator !=(SteamAPICall_t x, SteamAPICall_t y) { return !(x == y); }
	}

	public struct SteamLeaderboard_t
	{
		public ulong m_SteamLeaderboard;
		public SteamLeaderboard_t(ulong value) { m_SteamLeaderboard = value; }
		public override string ToString() { return m_SteamLeaderboard.ToString(); }
	}

	public struct SteamLeaderboardEntries_t
	{
		public ulong m_SteamLeaderboardEntries;
		public SteamLeaderboardEntries_t(ulong value) { m_SteamLeaderboardEntries = value; }
		public override string ToString() { return m_SteamLeaderboardEntries.ToString(); }
	}

	public struct UGCHandle_t
	{
		public static readonly UGCHandle_t Invalid = new UGCHandle_t(0xffffffffffffffff);
		public ulong m_UGCHandle;
		public UGCHandle_t(ulong value) { m_UGCHandle = value; }
		public override string ToString() { return m_UGCHandle.ToString(); }
	}

	public struct LeaderboardFindResult_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public byte m_bLeaderboardFound;
	}

	public struct LeaderboardScoreUploaded_t
	{
		public byte m_bSuccess;
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public int m_nScore;
		public byte m_bScoreChanged;
		public int m_nGlobalRankNew;
		public int m_nGlobalRankPrevious;
	}

	public struct LeaderboardScoresDownloaded_t
	{
		public SteamLeaderboard_t m_hSteamLeaderboard;
		public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
		public int m_cEntryCount;
	}

	public struct LeaderboardEntry_t
	{
		public CSteamID m_steamIDUser;
		public int m_nGlobalRank;
		public int m_nScore;
		public int m_cDetails;
		public UGCHandle_t m_hUGC;
	}

	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	public struct UserStatsStored_t
	{
		public ulong m_nGameID;
		public EResult m_eResult;
	}

	public struct UserAchievementStored_t
	{
		public ulong m_nGameID;
		public string m_rgchAchievementName;
	}

	// The result of one API call, delivered to the CallResult<T> that Set its handle.
	public sealed class CallResult<T> where T : struct
	{
		public delegate void APIDispatchDelegate(T param, bool bIOFailure);

		static readonly List<CallResult<T>> s_waiting = new List<CallResult<T>>();

		APIDispatchDelegate m_Func;
		SteamAPICall_t m_hAPICall = SteamAPICall_t.Invalid;

		public static CallResult<T> Create(APIDispatchDelegate func = null)
		{
			return new CallResult<T>(func);
		}

		public CallResult(APIDispatchDelegate func = null)
		{
			m_Func = func;
		}

		public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
		{
			if (func != null)
			{
				m_Func = func;
			}
			Cancel();
			m_hAPICall = hAPICall;
			if (hAPICall != SteamAPICall_t.Invalid)
			{
				s_waiting.Add(this);
			}
		}

		public void Cancel()
		{
			m_hAPICall = SteamAPICall_t.Invalid;
			s_waiting.Remove(this);
		}

		internal static void Dispatch(SteamAPICall_t call, T result)
		{
			foreach (CallResult<T> waiter in s_waiting.ToArray())
			{
				if (waiter.m_hAPICall == call)
				{
					waiter.Cancel();
					if (waiter.m_Func != null)
					{
						waiter.m_Func(result, false);
					}
				}
			}
		}
	}

	// Every live Callback<T> receives every posted T.
	public sealed class Callback<T> where T : struct
	{
		public delegate void DispatchDelegate(T param);

		static readonly List<Callback<T>> s_live = new List<Callback<T>>();

		DispatchDelegate m_Func;

		public static Callback<T> Create(DispatchDelegate func)
		{
			return new Callback<T>(func);
		}

		public Callback(DispatchDelegate func)
		{
			m_Func = func;
			s_live.Add(this);
		}

		internal static void Dispatch(T result)
		{
			foreach (Callback<T> callback in s_live.ToArray())
			{
				if (callback.m_Func != null)
				{
					callback.m_Func(result);
				}
			}
		}
	}

	// Results waiting for SteamAPI.RunCallbacks().
	internal static class CallbackQueue
	{
		static readonly Queue<Action> s_results = new Queue<Action>();
		static readonly Queue<Action> s_overlay = new Queue<Action>();

		internal static void Post<T>(SteamAPICall_t call, T result) where T : struct
		{
			s_results.Enqueue(() => { CallResult<T>.Dispatch(call, result); Callback<T>.Dispatch(result); });
		}

		internal static void Post<T>(T result) where T : struct
		{
			s_results.Enqueue(() => Callback<T>.Dispatch(result));
		}

		internal static void PostOverlay(Action deliver)
		{
			s_overlay.Enqueue(deliver);
		}

		// Everything queued before this call, and at most one overlay event.
		internal static void Run()
		{
			int count = s_results.Count;
			for (int i = 0; i < count; i++)
			{
				s_results.Dequeue()();
			}
			if (s_overlay.Count > 0)
			{
				s_overlay.Dequeue()();
			}
		}
	}
}
