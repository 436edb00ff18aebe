// Stand-in for Steamworks.NET's API classes (SteamAPI, SteamUser, SteamFriends, SteamUserStats,
// SteamUtils, SteamApps): a local Steam client with one signed-in user.
//   STEAM_USER      the user's name (default "Player"); the SteamID is derived from it.
//   STEAM_OFFLINE=1 no client: SteamAPI.Init() fails and every call answers false/0/Invalid.
//   STEAM_LANGUAGE  the game language (default "english").
//   STEAM_DATA_DIR  where leaderboards, achievements and user names are kept
//                   (default <temp>/steam-standin), file "steam-data.txt", one tab-separated line each:
//                     user        <steamid> <name>
//                     score       <board> <steamid> <score> <seq> <details, comma-separated>
//                     achievement <steamid> <achievement name>
//                   The file is read fresh on each request and rewritten after each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Steamworks
{
	public static class SteamAPI
	{
		public static bool Init()
		{
			if (Environment.GetEnvironmentVariable("STEAM_OFFLINE") == "1")
			{
				return false;
			}
			SteamClient.Start();
			SteamManager.Initialized = true;
			return true;
		}

		public static void RunCallbacks()
		{
			CallbackQueue.Run();
		}
	}

	public static class SteamUser
	{
		public static bool BLoggedOn()
		{
			return SteamClient.Running;
		}

		public static CSteamID GetSteamID()
		{
			return SteamClient.Running ? SteamClient.UserId : CSteamID.Nil;
		}
	}

	public static class SteamFriends
	{
		public static string GetFriendPersonaName(CSteamID steamIDFriend)
		{
			if (!SteamClient.Running)
			{
				return "";
			}
			if (steamIDFriend == SteamClient.UserId)
			{
				return SteamClient.UserName;
			}
			string name;
			return SteamStore.Load().Users.TryGetValue(steamIDFriend.m_SteamID, out name) ? name : "[unknown]";
		}

		public static void ActivateGameOverlayToUser(string pchDialog, CSteamID steamID)
		{
			if (!SteamClient.Running)
			{
				return;
			}
			string what = (pchDialog == "steamid") ? "profile" : pchDialog;
			string line = "[Steam overlay] " + what + " of " + GetFriendPersonaName(steamID);
			CallbackQueue.PostOverlay(() =>
			{
				Console.WriteLine(line);
				Callback<GameOverlayActivated_t>.Dispatch(new GameOverlayActivated_t { m_bActive = 1 });
			});
			CallbackQueue.PostOverlay(() =>
			{
				Console.WriteLine("[Steam overlay] closed");
				Callback<GameOverlayActivated_t>.Dispatch(new GameOverlayActivated_t { m_bActive = 0 });
			});
		}
	}

	public static class SteamUtils
	{
		public static bool IsOverlayEnabled()
		{
			return SteamClient.Running;
		}
	}

	public static class SteamApps
	{
		public static string GetCurrentGameLanguage()
		{
			if (!SteamClient.Running)
			{
				return "";
			}
			string language = Environment.GetEnvironmentVariable("STEAM_LANGUAGE");
			return string.IsNullOrEmpty(language) ? "english" : language;
		}

		// No beta branch is selected on this client.
		public static bool GetCurrentBetaName(out string pchName, int cchNameBufferSize)
		{
			pchName = "";
			return false;
		}
	}

	public static class SteamUserStats
	{
		// Leaderboard handles found in this process (handle -> board name).
		static readonly Dictionary<ulong, string> s_boards = new Dictionary<ulong, string>();
		// Downloaded entry sets (handle -> entries).
		static readonly Dictionary<ulong, List<LeaderboardEntry_t>> s_downloads = new Dictionary<ulong, List<LeaderboardEntry_t>>();
		static readonly Dictionary<ulong, List<int[]>> s_downloadDetails = new Dictionary<ulong, List<int[]>>();
		static ulong s_nextDownload = 1;
		// Achievements set since the last StoreStats.
		static readonly List<string> s_newAchievements = new List<string>();

		public static bool RequestCurrentStats()
		{
			return SteamClient.Running;
		}

		public static bool SetAchievement(string pchName)
		{
			if (!SteamClient.Running || string.IsNullOrEmpty(pchName))
			{
				return false;
			}
			SteamStore data = SteamStore.Load();
			if (!data.HasAchievement(SteamClient.UserId.m_SteamID, pchName))
			{
				data.Achievements.Add(new KeyValuePair<ulong, string>(SteamClient.UserId.m_SteamID, SteamStore.Clean(pchName)));
				data.Save();
				s_newAchievements.Add(pchName);
			}
			return true;
		}

		public static bool StoreStats()
		{
			if (!SteamClient.Running)
			{
				return false;
			}
			foreach (string name in s_newAchievements)
			{
				CallbackQueue.Post(new UserAchievementStored_t { m_nGameID = SteamClient.GameId, m_rgchAchievementName = name });
			}
			s_newAchievements.Clear();
			CallbackQueue.Post(new UserStatsStored_t { m_nGameID = SteamClient.GameId, m_eResult = EResult.k_EResultOK });
			return true;
		}

		public static bool ResetAllStats(bool bAchievementsToo)
		{
			if (!SteamClient.Running)
			{
				return false;
			}
			if (bAchievementsToo)
			{
				SteamStore data = SteamStore.Load();
				data.Achievements.RemoveAll(a => a.Key == SteamClient.UserId.m_SteamID);
				data.Save();
				s_newAchievements.Clear();
			}
			return true;
		}

		public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
		{
			if (!SteamClient.Running || string.IsNullOrEmpty(pchLeaderboardName))
			{
				return SteamAPICall_t.Invalid;
			}
			string name = SteamStore.Clean(pchLeaderboardName);
			ulong handle = SteamClient.Fnv64(name);
			s_boards[handle] = name;
			SteamAPICall_t call = SteamClient.NewCall();
			CallbackQueue.Post(call, new LeaderboardFindResult_t
			{
				m_hSteamLeaderboard = new SteamLeaderboard_t(handle),
				m_bLeaderboardFound = 1,
			});
			return call;
		}

		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
		{
			string board;
			if (!SteamClient.Running || !s_boards.TryGetValue(hSteamLeaderboard.m_SteamLeaderboard, out board))
			{
				return SteamAPICall_t.Invalid;
			}
			ulong me = SteamClient.UserId.m_SteamID;
			SteamStore data = SteamStore.Load();
			List<SteamStore.Score> ranked = data.Ranked(board);
			SteamStore.Score mine = ranked.Find(s => s.User == me);
			int previousRank = (mine == null) ? 0 : ranked.IndexOf(mine) + 1;

			bool changed;
			if (mine == null)
			{
				mine = new SteamStore.Score { Board = board, User = me };
				data.Scores.Add(mine);
				changed = true;
			}
			else if (eLeaderboardUploadScoreMethod == ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate)
			{
				changed = nScore != mine.Value;
			}
			else
			{
				changed = nScore > mine.Value;
			}
			if (changed)
			{
				mine.Value = nScore;
				mine.Seq = data.NextSeq();
				int count = Math.Max(0, Math.Min(cScoreDetailsCount, pScoreDetails == null ? 0 : pScoreDetails.Length));
				mine.Details = new int[count];
				if (count > 0)
				{
					Array.Copy(pScoreDetails, mine.Details, count);
				}
			}
			data.Save();
			int newRank = data.Ranked(board).IndexOf(mine) + 1;

			SteamAPICall_t call = SteamClient.NewCall();
			CallbackQueue.Post(call, new LeaderboardScoreUploaded_t
			{
				m_bSuccess = 1,
				m_hSteamLeaderboard = hSteamLeaderboard,
				m_nScore = nScore,
				m_bScoreChanged = (byte)(changed ? 1 : 0),
				m_nGlobalRankNew = newRank,
				m_nGlobalRankPrevious = previousRank,
			});
			return call;
		}

		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
		{
			string board;
			if (!SteamClient.Running || !s_boards.TryGetValue(hSteamLeaderboard.m_SteamLeaderboard, out board))
			{
				return SteamAPICall_t.Invalid;
			}
			List<SteamStore.Score> ranked = SteamStore.Load().Ranked(board);

			// Ranks (1-based) to return; Friends = every stored user, range ignored.
			int first = 1;
			int last = ranked.Count;
			if (eLeaderboardDataRequest == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal)
			{
				first = nRangeStart;
				last = nRangeEnd;
			}
			else if (eLeaderboardDataRequest == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
			{
				int myRank = ranked.FindIndex(s => s.User == SteamClient.UserId.m_SteamID) + 1;
				first = (myRank == 0) ? 1 : myRank + nRangeStart;
				last = (myRank == 0) ? 0 : myRank + nRangeEnd;
			}
			first = Math.Max(1, first);
			last = Math.Min(ranked.Count, last);

			List<LeaderboardEntry_t> entries = new List<LeaderboardEntry_t>();
			List<int[]> details = new List<int[]>();
			for (int rank = first; rank <= last; rank++)
			{
				SteamStore.Score s = ranked[rank - 1];
				entries.Add(new LeaderboardEntry_t
				{
					m_steamIDUser = new CSteamID(s.User),
					m_nGlobalRank = rank,
					m_nScore = s.Value,
					m_cDetails = s.Details.Length,
					m_hUGC = UGCHandle_t.Invalid,
				});
				details.Add(s.Details);
			}
			ulong handle = s_nextDownload++;
			s_downloads[handle] = entries;
			s_downloadDetails[handle] = details;

			SteamAPICall_t call = SteamClient.NewCall();
			CallbackQueue.Post(call, new LeaderboardScoresDownloaded_t
			{
				m_hSteamLeaderboard = hSteamLeaderboard,
				m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t(handle),
				m_cEntryCount = entries.Count,
			});
			return call;
		}

		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
		{
			pLeaderboardEntry = new LeaderboardEntry_t();
			List<LeaderboardEntry_t> entries;
			if (!SteamClient.Running
				|| !s_downloads.TryGetValue(hSteamLeaderboardEntries.m_SteamLeaderboardEntries, out entries)
				|| index < 0 || index >= entries.Count)
			{
				return false;
			}
			pLeaderboardEntry = entries[index];
			int[] details = s_downloadDetails[hSteamLeaderboardEntries.m_SteamLeaderboardEntries][index];
			int count = Math.Min(details.Length, Math.Min(cDetailsMax, pDetails == null ? 0 : pDetails.Length));
			if (count > 0)
			{
				Array.Copy(details, pDetails, count);
			}
			return true;
		}
	}

	// The signed-in user and the call handles of this process.
	internal static class SteamClient
	{
		internal static bool Running;
		internal static string UserName = "";
		internal static CSteamID UserId;
		internal static ulong GameId;
		static ulong s_nextCall = 1;

		internal static void Start()
		{
			string name = SteamStore.Clean(Environment.GetEnvironmentVariable("STEAM_USER") ?? "");
			UserName = (name.Length == 0) ? "Player" : name;
			uint account = Fnv32(UserName) & 0x7FFFFFFFu;
			UserId = new CSteamID(76561197960265728ul + (account == 0 ? 1u : account));
			ulong appId;
			GameId = ulong.TryParse(Environment.GetEnvironmentVariable("SteamAppId"), out appId) ? appId : 0;
			Running = true;

			// Record the user's name so other users' boards can show it.
			SteamStore data = SteamStore.Load();
			string known;
			if (!data.Users.TryGetValue(UserId.m_SteamID, out known) || known != UserName)
			{
				data.Users[UserId.m_SteamID] = UserName;
				data.Save();
			}
		}

		internal static SteamAPICall_t NewCall()
		{
			return new SteamAPICall_t(s_nextCall++);
		}

		internal static uint Fnv32(string text)
		{
			uint hash = 2166136261;
			foreach (byte b in Encoding.UTF8.GetBytes(text))
			{
				hash = (hash ^ b) * 16777619;
			}
			return hash;
		}

		internal static ulong Fnv64(string text)
		{
			ulong hash = 14695981039346656037;
			foreach (byte b in Encoding.UTF8.GetBytes(text))
			{
				hash = (hash ^ b) * 1099511628211;
			}
			return (hash == 0) ? 1 : hash;
		}
	}

	// The data file (format in the comment at the top).
	internal sealed class SteamStore
	{
		internal sealed class Score
		{
			internal string Board;
			internal ulong User;
			internal int Value;
			internal long Seq;
			internal int[] Details = new int[0];
		}

		internal readonly Dictionary<ulong, string> Users = new Dictionary<ulong, string>();
		internal readonly List<Score> Scores = new List<Score>();
		internal readonly List<KeyValuePair<ulong, string>> Achievements = new List<KeyValuePair<ulong, string>>();

		static string FilePath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("STEAM_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
				{
					dir = Path.Combine(Path.GetTempPath(), "steam-standin");
				}
				return Path.Combine(dir, "steam-data.txt");
			}
		}

		internal static string Clean(string text)
		{
			return text.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ').Trim();
		}

		internal static SteamStore Load()
		{
			SteamStore data = new SteamStore();
			string path = FilePath;
			if (!File.Exists(path))
			{
				return data;
			}
			foreach (string line in File.ReadAllLines(path))
			{
				string[] f = line.Split('\t');
				ulong id;
				if (f.Length >= 3 && f[0] == "user" && ulong.TryParse(f[1], out id))
				{
					data.Users[id] = f[2];
				}
				else if (f.Length >= 3 && f[0] == "achievement" && ulong.TryParse(f[1], out id))
				{
					data.Achievements.Add(new KeyValuePair<ulong, string>(id, f[2]));
				}
				else if (f.Length >= 5 && f[0] == "score" && ulong.TryParse(f[2], out id))
				{
					Score s = new Score { Board = f[1], User = id };
					if (!int.TryParse(f[3], out s.Value) || !long.TryParse(f[4], out s.Seq))
					{
						continue;
					}
					if (f.Length >= 6 && f[5].Length > 0)
					{
						s.Details = Array.ConvertAll(f[5].Split(','), int.Parse);
					}
					data.Scores.RemoveAll(o => o.Board == s.Board && o.User == s.User);
					data.Scores.Add(s);
				}
			}
			return data;
		}

		internal void Save()
		{
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<ulong, string> u in Users)
			{
				text.Append("user\t").Append(u.Key).Append('\t').Append(u.Value).Append('\n');
			}
			foreach (Score s in Scores)
			{
				text.Append("score\t").Append(s.Board).Append('\t').Append(s.User).Append('\t').Append(s.Value)
					.Append('\t').Append(s.Seq).Append('\t').Append(string.Join(",", s.Details)).Append('\n');
			}
			foreach (KeyValuePair<ulong, string> a in Achievements)
			{
				text.Append("achievement\t").Append(a.Key).Append('\t').Append(a.Value).Append('\n');
			}
			string temp = path + "." + Environment.ProcessId + ".tmp";
			File.WriteAllText(temp, text.ToString());
			File.Move(temp, path, true);
		}

		internal bool HasAchievement(ulong user, string name)
		{
			name = Clean(name);
			return Achievements.Exists(a => a.Key == user && a.Value == name);
		}

		internal long NextSeq()
		{
			long max = 0;
			foreach (Score s in Scores)
			{
				max = Math.Max(max, s.Seq);
			}
			return max + 1;
		}

		// The board's entries by rank: higher score first, then earlier upload, then lower id.
		internal List<Score> Ranked(string board)
		{
			List<Score> ranked = Scores.FindAll(s => s.Board == board);
			ranked.Sort((a, b) =>
				a.Value != b.Value ? b.Value.CompareTo(a.Value)
				: a.Seq != b.Seq ? a.Seq.CompareTo(b.Seq)
				: a.User.CompareTo(b.User));
			return ranked;
		}
	}
}
