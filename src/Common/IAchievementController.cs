/*
 * Contract for an achievement backend that unlocks by integer id, resets stats and reports when
 * busy.
 */
using UnityEngine;

//比較的規模の大きい構成なので継承元はMonoBehaviourではなくobject
public interface IAchievementController
{
	bool IsWorking();
	void Update();
	
	void StartInitialize();
	
	void Unlock(int id);
	void ResetAllStats();
}
