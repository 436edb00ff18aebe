/*
 * Keeps which achievement notifications a title has already shown as bits of one int, which
 * GetFlags and SetFlags turn into bytes and back. Initialize picks, by title name, which
 * achievement id each of 20 notification slots shows and which ids trigger the scene's stats call,
 * then resets the bits and timer. Update polls every achievement id through DllInterface, notifies
 * each newly unlocked id that has a slot, records that slot's bit, and clears the id's status.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アチーブメント管理クラス.
/// </summary>
public class AchievementManager
{
	/// <summary>
	/// トータルアチーブメント数.
	/// </summary>
	public const int ACHIEVEMENT_MAX = 23;
	public const int ACHIEVEMENT_NUM = 20;
	public const int STATS_FLAG = 1;

    static List<int> m_notInUseList = new List<int>();

    /// <summary>
    /// Indexed by notification slot, each entry holding the achievement id shown there; with Digdug
    /// m_order[0] is 3, so unlocking achievement 3 sets bit 0.
    /// </summary>
    static int[] m_order = new int[ACHIEVEMENT_NUM];

    static int[] m_statsAchievements = null;

    static float m_sendStatsTimer = 0;

    /// <summary>
    /// Bits 0 to 19 mark slots already notified; bit 20 (STATS_FLAG shifted left by
    /// ACHIEVEMENT_NUM) is a timed flag that Update removes once its timer runs out.
    /// </summary>
    static int m_unlockedFlags = 0;

    /// <summary>
    /// 解除フラグ設定.
    /// </summary>
    /// <param name="unlockedId"></param>
    public static void SetUnlockedFlag(int unlockedId)
    {
        // Only the low five bits of the id choose the shift, so 33 sets bit 1 and 20 sets the
        // stats bit.
        m_unlockedFlags |= 1 << (unlockedId & 0x1f);
    }   

    /// <summary>
    /// 解除フラグ初期化.
    /// </summary>
    public static void ResetUnlockedFlag()
    {
        m_unlockedFlags = 0;
    }

    /// <summary>
    /// 解除フラグ取得.
    /// </summary>
    /// <returns></returns>
    public static byte[] GetFlags()
    {
        Debug.Log("GetFlags : " + m_unlockedFlags);
        var flagByte = System.BitConverter.GetBytes(m_unlockedFlags);
        byte[] tmp = new byte[flagByte.Length];
        flagByte.CopyTo(tmp,0);
        return tmp;
    }

    /// <summary>
    /// 解除フラグ反映.
    /// </summary>
    /// <param name="loadData"></param>
    /// <param name="startIndex">配列の先頭位置</param>
    public static void SetFlags(byte[] loadData, int startIndex)
    {
        // Needs at least four bytes from startIndex or BitConverter.ToInt32 throws; it overwrites
        // every bit, the stats bit included.
        m_unlockedFlags = System.BitConverter.ToInt32(loadData, startIndex);
        Debug.Log("SetFlags : " + m_unlockedFlags);
    }

    /// <summary>
    /// アチーブメント通知表示順を初期化.
    /// </summary>
    /// <param name="title"></param>
	public static void Initialize(string title)
	{
        int[] order = null;
        m_notInUseList.Clear();
		switch(title){
		case "Digdug":
            order = new int[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 0, 1, 19, 17, 2, 14, 18, 12, 13, 15, 16, };
            m_notInUseList.Clear();
            m_statsAchievements = new[] { 1 };
			break;

		case "Galaga":
            order = new[] { 0, 1, 2, 3, 4, 5, 11, 12, 13, 22, 16, 17, 18, 19, 20, 21, 15, 8, 9, 10, };
            m_notInUseList.Add(6);
            m_notInUseList.Add(7);
            m_notInUseList.Add(14);
            m_statsAchievements = new[] { 14 };
			break;

        case "Mspacman":
            order = new[] { 0, 1, 2, 3, 4, 5, 6, 20, 7, 11, 8, 9, 10, 21, 22, 13, 14, 15, 16, 17, };
            m_notInUseList.Add(12);
            m_notInUseList.Add(18);
            m_notInUseList.Add(19);
            m_statsAchievements = new[] { 7, 8, 9, 10 };
			break;

		case "Pacman":
            order = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 21, 8, 12, 9, 10, 11, 22, 16, 17, 18, 19, 20, };
            m_notInUseList.Add(13);
            m_notInUseList.Add(14);
            m_notInUseList.Add(15);
            m_statsAchievements = new[] { 8, 9, 10, 11 };
			break;
		}

        // An unknown title leaves order null, so m_order and m_statsAchievements keep the previous
        // title's values; only m_notInUseList, the flags and the timer are reset.
        if (order != null)
        {
            for (int i = 0; i < order.Length; i++)
            {
                m_order[i] = order[i];
            }
        }

        m_unlockedFlags = 0;

        m_sendStatsTimer = 0;
	}

    /// <summary>
    /// アチーブメント解除状態を更新する.
    /// </summary>
    /// <param name="result"></param>
    /// <param name="deltaTime"></param>
    /// <returns></returns>
	public static bool Update(ref bool[] result,float deltaTime)
	{
		bool updated = false;

		// スタッツ送信フラグが立っている場合は時間経過を見て解除する.
		int statsFlag = STATS_FLAG << ACHIEVEMENT_NUM;
		if ((m_unlockedFlags & statsFlag) != 0)
		{
			m_sendStatsTimer += deltaTime;

			// Once the accumulated deltaTime passes 10 the bit is removed; subtracting it equals
			// clearing it because the check above proved it set.
			if (m_sendStatsTimer > 10)
			{
				m_sendStatsTimer = 0;
				m_unlockedFlags -= statsFlag;
			}
		}

		// アチーブメント解除チェック.
        SceneGame sceneGame = GameObject.Find("Scene").GetComponentInChildren<SceneGame>();
		// result is indexed by achievement id, not slot, so it must hold at least ACHIEVEMENT_MAX
		// (23) entries; each entry is reset to false before its check.
		for (uint i = 0; i < AchievementManager.ACHIEVEMENT_MAX; ++i)
		{
			result[i] = false;
			bool unlocked = DllInterface.AccessGetAchievementStatus(i);

			if (unlocked == true)
			{
				
				// GAMEOVERする要因.
				if(m_statsAchievements != null) {
					foreach(int statsAchievement in m_statsAchievements) {
						if(i == statsAchievement) {							
							sceneGame.SetStatsDependTitle();
							break;
						}
					}
				}

                // Ids with no slot, such as Galaga's 6, 7 and 14, match nothing here, show no
                // notification and are still cleared below.
                for(int j = 0; j < m_order.Length; j++)
                {
                    if (m_order[j] == i)
                    {
                        int flag = 1 << j;
                        // 通知済みの場合は通知を表示しない.
                        if ((m_unlockedFlags & flag) != 0)
                        {
                            break;
                        }
                        sceneGame.UnlockAchievement(j);
                        SetUnlockedFlag(j);
                        result[i] = true;
                        updated = true;
                        break;
                    }
                }

				DllInterface.AccessClearAchievementStatus(i);
			}
		}

		return updated;
	}
}
