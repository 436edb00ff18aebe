/*
 * Contract for user profiles. Start-prefixed methods begin operations whose progress IsWorking and
 * Update follow, and the getters return users by id or by index, the player's own user, and
 * friends.
 */
using UnityEngine;

//比較的規模の大きい構成なので継承元はMonoBehaviourではなくobject
public interface IUserProfileController 
{
	bool IsWorking();
	void Update();
	
	void StartInitialize();
	
	void StartUpdateSignedInProfile();
	void StartStartGame();
	void StartEndGame();
	
	void StartGetFriendList(uint num);
	void StartSelectMyUser();
	bool IsFriend(uint userId);
	
	int GetCountUsers();
	UserProfile GetUser(uint userId);
	UserProfile GetUser(int index);
	uint GetMyUserId();
	UserProfile GetMyUser();
	int GetCountFriends();
	UserProfile GetFriend(int index);
}
