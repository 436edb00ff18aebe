using UnityEngine;

public enum eAudioFilter
{
	/// <summary>
	/// Values are implicit from 0; reordering changes the value of every later filter.
	/// </summary>
	eAudioFilter_NO_FILTER,		///< @brief フィルタなし
	eAudioFilter_LPF_ONLY,		///< @brief テレビスピーカー的な音
	eAudioFilter_STRONG_HIGH,	///< @brief 高音強めのフィルタ
	eAudioFilter_STRONG_HIGH2,	///< @brief 高音強めのフィルタ
	eAudioFilter_STRONG_LOW,	///< @brief 低音強めのフィルタ
	eAudioFilter_WEAK_MID,		///< @brief 中音弱めのフィルタ
	eAudioFilter_WEAK_MID_AND_STRONG_HIGH,	///< @brief 中音弱く、高音強めのフィルタ(くぐもった感じがなくなくスッキリした感じ) 
};
