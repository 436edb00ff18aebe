/*
 * Timer contract that starts, resets and reports whether a given number of seconds has passed.
 */
using UnityEngine;

//ネット通信用タイマーインターフェイス
//ポーズ処理や時間の補正を考慮しています。

public interface INetTimer 
{
	bool IsTimeout(uint sec);
	void Start();
	void Reset();
}
