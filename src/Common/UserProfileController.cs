/*
 * Builds the one local user profile. Initialization clears the user list and fills one
 * UserProfile. When CommonSceneNetwork reports that it is initialized, the profile gets the Steam
 * name, account id and Steam id; otherwise it gets the name Guest with zero ids. Initialization
 * then calls EndProcess, and starting a game calls EndProcess at once.
 */
using UnityEngine;

public class UserProfileController : UserProfileControllerBase
{
	protected enum eInitPhase
	{
		NONE,
		WAIT,
	}
	
	protected eInitPhase m_initPhase;
	
	//同時に遊ぶ人数
	public const int USER_MAX = 1;
	
	protected enum eStartGamePhase
	{
		NONE,
		WAIT,
	}
	
	protected eStartGamePhase m_startGamePhase;
	
	//---------------------------

	public UserProfileController()
	{
	}
	
	protected override void UpdateInitialize()
	{
		m_users.Clear();
		
		string name = "Guest";
		uint id = 0;
		ulong steamid = 0;
		
		UserProfile up = new UserProfile(); 
		
		var isinitialized = CommonSceneNetwork.IsInitialized();
		if(isinitialized)
		{
			var id64 = Steamworks.SteamUser.GetSteamID();
			name = Steamworks.SteamFriends.GetFriendPersonaName(id64);
			id = id64.GetAccountID().m_AccountID;
			steamid = Steamworks.SteamUser.GetSteamID().m_SteamID;
		}
		up.Set(0, id, steamid.ToString(), name, 1u, true);
		
		Debug.Log("network : " + isinitialized + "  signed in user : " + up.m_name + "  id : " + id); 
		
		m_users.Add(up);
	
		EndProcess();
	}
	
	protected override void UpdateStartGame()
	{
		EndProcess();
	}
	
	/// <summary>
	/// Returns USER_MAX (1) instead of the size of m_users, so callers see one user even before
	/// initialization has filled the list.
	/// </summary>
	public override int GetCountUsers()	
	{
		return USER_MAX;
	}
}
