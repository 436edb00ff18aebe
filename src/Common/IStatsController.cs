/*
 * Contract for a stats backend that sets a long value for each Stats.eItem and resets
 * achievements.
 */
using UnityEngine;

//比較的規模の大きい構成なので継承元はMonoBehaviourではなくobject
public interface IStatsController
{
	bool IsWorking();
	void Update();
	
	void StartInitialize();
	
	void ResetAchievements();
	
	void SetStats(Stats.eItem item, long value);
}
