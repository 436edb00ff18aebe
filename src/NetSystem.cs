/*
 * Starts the Steam API, pumps its callbacks each frame, and answers status queries about sign-in,
 * network reachability and the installed Steam branch. Start must run before Update, because
 * Update pumps callbacks only after SteamAPI.Init has succeeded in Start. IsSignedIn also needs
 * that success, and it needs a current profile whose net id is neither empty nor "0".
 */
using UnityEngine;

using Steamworks;

public class NetSystem
{
	/// <summary>
	/// Set only by Start. It stays false until SteamAPI.Init returns true, and it gates Update and
	/// IsSignedIn.
	/// </summary>
	bool m_isInitialized = false;

	public NetSystem()
	{
	}

	public bool IsInitialized()
	{
		return m_isInitialized;
	}

	public bool IsSignedIn()
	{
        UserProfile profile = new UserProfile();
		bool isOk = ProfileManager.GetCurrent(ref profile);
		if( isOk)
		{
			// A profile counts as having a net id only if the string is non-empty and differs from
			// "0".
			bool hasNetId = ((profile.m_netId.Length != 0) && (profile.m_netId.CompareTo("0") != 0));
			if( hasNetId)
			{
				bool isInitialized = IsInitialized();
				bool loggedOn = false;
				try
				{
					// Any exception from BLoggedOn is logged and leaves loggedOn false, so the
					// method returns false instead of throwing.
					loggedOn = SteamUser.BLoggedOn();
				}
				catch(System.Exception e)
				{
					Debug.Log("in NetSystem IsSignedIn : "+e.Message);
				}
				return isInitialized && loggedOn;
			}
		}
		return false;
	}

	public bool IsConnectionError()
	{
		// Only NotReachable counts as an error; carrier or local-network reachability does not.
		return Application.internetReachability == NetworkReachability.NotReachable;
	}

	public bool IsAgeRestricted()
	{
		return false;
	}

	public bool IsNeedPatch()
	{
		return false;
	}

	//-----------------------
	// NetworkManager.Awake()、OnDestroy()のタイミングと同じ

	public void Start(bool isAccountPicker = true)
	{
		// SteamAPI初期化
		m_isInitialized = false;
		// Windows(x86, x64)、Linux(x86 only)において、自身が保持するSteamワークショップコンテンツのインストールコールバックを受けられるように、
		// steam_appid.txt にUGC機能のありなしは関係ない。無しでOK。
		m_isInitialized = SteamAPI.Init();
		if( m_isInitialized)
		{
			// Steam APIが正しく初期化された
			Debug.Log("SteamAPI_Init succeed.");
		}
		else
		{
			// 初期化に失敗した
			// SteamクライアントにログインしておきSteam APIがInitできる状態にすること。
			Debug.Log("SteamAPI_Init failure.");
		}

		// SteamManager初期化
		bool isInit = SteamManager.Initialized;
		Debug.Log("SteamManager.Initialized : " + isInit);

		//	Steamクライアントにログインして起動したことを確認
		if (m_isInitialized)
		{
			if( SteamUser.BLoggedOn())
			{
				Debug.Log("User Logged On");
			}
			else
			{
				Debug.Log("User not Logged On");
			}
		}

		
		// UserStatsをURLからサーバ経由で取得する\n
		// 自ユーザだけでなく他人のStatsを取得するためのもの
		if (m_isInitialized)
		{
			// The stats arrive asynchronously through the callback pump. A false return here is
			// only logged and does not change m_isInitialized.
			if( !SteamUserStats.RequestCurrentStats())
			{
				Debug.Log("RequestCurrentStats failure");
			}
		}
	}

	// NetworkManager.Update()のタイミングと同じ
	public void Update()
	{
		if (m_isInitialized)
		{
			// RunCallbacks dispatches pending Steam callbacks and call results, including the
			// leaderboard ones, so they are only delivered from this call after a successful Init.
			SteamAPI.RunCallbacks();
		}
	}

	// avs
	public void RequestParentalControl(string onlineId)
	{}

	// ResourceManager.Awake()、Start()のタイミングと同じ
	// Publicの情報はPublic版以外も含めて動いていることと同義。公式のIsPublicは使えない。
	public bool IsPublicBranch()
	{
		string pchBranch = string.Empty;
		// Caps the length of the branch name read back from Steam.
		int bufferSize = 16;

		if(SteamApps.GetCurrentBetaName(out pchBranch, bufferSize))
		{
			Debug.Log("Steam branch name: " + pchBranch);
			if( pchBranch == "public")
			{
				return true;
			}
			else
			{
				// 開発用にpublic以外を動かしてテストしてもOK
				return false;
			}
		}
		else
		{
			// Publicブランチ上のエラーを回避したサインアウト処理不要
			Debug.Log("GetCurrentBetaName Failure.");
			// If the branch name cannot be read, the method still reports the public branch.
			return true;
		}
	}

}
